// Stand-in for ScintillaNET (not available here): the editor control as a multi-line TextBox with the members the
// formula editor uses (caret position, word at a position, typed-character event, completion list, call tip,
// margins/styles kept as settings).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ScintillaNET
{
    /// <summary>Kind of a margin.</summary>
    public enum MarginType
    {
        Symbol = 0,
        Number = 1,
    }

    /// <summary>Data of the CharAdded event: the character typed.</summary>
    public class CharAddedEventArgs : EventArgs
    {
        public CharAddedEventArgs(char ch)
        {
            Ch = ch;
        }

        public char Ch { get; private set; }
    }

    /// <summary>Data of a text change: where and what.</summary>
    public class TextModifiedEventArgs : EventArgs
    {
        public TextModifiedEventArgs(int position, string text)
        {
            Position = position;
            Text = text;
        }

        public int Position { get; private set; }

        public string Text { get; private set; }
    }

    /// <summary>Where the highlighting configuration comes from (kept; the stand-in does no highlighting).</summary>
    public class ConfigurationManager
    {
        public string CustomLocation { get; set; }

        public string Language { get; set; }
    }

    /// <summary>One margin (kept; the stand-in shows no margins).</summary>
    public class Margin
    {
        public int Width { get; set; }

        public MarginType Type { get; set; }
    }

    public class MarginCollection
    {
        private readonly Margin _margin0 = new Margin();
        private readonly Margin _margin1 = new Margin();

        public Margin Margin0
        {
            get { return _margin0; }
        }

        public Margin Margin1
        {
            get { return _margin1; }
        }

        public Color FoldMarginColor { get; set; }
    }

    /// <summary>Scroll bars of the editor (those of the text box).</summary>
    public class Scrolling
    {
        private readonly Scintilla _owner;

        internal Scrolling(Scintilla owner)
        {
            _owner = owner;
        }

        public ScrollBars ScrollBars
        {
            get { return _owner.ScrollBars; }
            set { _owner.ScrollBars = value; }
        }
    }

    /// <summary>
    /// Style calls: style 32 (the default style) sets the text box's font and size and, after StyleClearAll, its
    /// colour; the colours of other styles are kept only (no lexer here).
    /// </summary>
    public class NativeInterface
    {
        private readonly Scintilla _owner;
        private string _fontName;
        private int _fontSize;
        private readonly Dictionary<int, Color> _fore = new Dictionary<int, Color>();

        internal NativeInterface(Scintilla owner)
        {
            _owner = owner;
        }

        public void StyleSetFont(int style, string fontName)
        {
            if (style == 32)
            {
                _fontName = fontName;
            }
        }

        public void StyleSetSize(int style, int size)
        {
            if (style == 32)
            {
                _fontSize = size;
            }
        }

        public void StyleClearAll()
        {
            if (_fontName != null || _fontSize > 0)
            {
                _owner.Font = new Font(_fontName ?? _owner.Font.Name, _fontSize > 0 ? _fontSize : _owner.Font.Size);
            }
            _fore.Clear();
        }

        /// <summary>colour as 0xBBGGRR</summary>
        public void StyleSetFore(int style, int colour)
        {
            Color c = Color.FromArgb(colour & 0xFF, (colour >> 8) & 0xFF, (colour >> 16) & 0xFF);
            _fore[style] = c;
            if (style == 32 || style == 0)
            {
                _owner.ForeColor = c;
            }
        }
    }

    /// <summary>Completion list: a list box under the caret; choosing a word replaces the word being typed.</summary>
    public class AutoComplete
    {
        private readonly Scintilla _owner;
        private ListBox _box;
        private List<string> _list = new List<string>();

        internal AutoComplete(Scintilla owner)
        {
            _owner = owner;
        }

        public bool AutoHide { get; set; }

        public bool CancelAtStart { get; set; }

        public bool AutomaticLengthEntered { get; set; }

        public bool DropRestOfWord { get; set; }

        public bool IsCaseSensitive { get; set; }

        public bool SingleLineAccept { get; set; }

        public List<string> List
        {
            get { return _list; }
            set { _list = value ?? new List<string>(); }
        }

        public bool IsActive
        {
            get { return _box != null && _box.Visible; }
        }

        /// <summary>Shows the whole list.</summary>
        public void Show()
        {
            ShowUserList(0, _list);
        }

        /// <summary>Shows the given words.</summary>
        public void ShowUserList(int listType, IEnumerable<string> words)
        {
            List<string> items = new List<string>(words);
            if (items.Count == 0)
            {
                Cancel();
                return;
            }
            if (_box == null)
            {
                _box = new ListBox { Height = 120, Width = 160, IntegralHeight = false };
                _box.DoubleClick += (s, e) => Accept();
                _box.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
                    {
                        Accept();
                        e.Handled = true;
                    }
                    else if (e.KeyCode == Keys.Escape)
                    {
                        Cancel();
                    }
                };
                _owner.Controls.Add(_box);
            }
            _box.Items.Clear();
            _box.Items.AddRange(items.ToArray());
            _box.SelectedIndex = 0;
            Point p = _owner.GetPositionFromCharIndex(Math.Max(0, Math.Min(_owner.SelectionStart, Math.Max(0, _owner.TextLength - 1))));
            _box.Location = new Point(Math.Max(0, p.X), p.Y + _owner.Font.Height + 2);
            _box.Visible = true;
            _box.BringToFront();
        }

        public void Cancel()
        {
            if (_box != null)
            {
                _box.Visible = false;
            }
        }

        private void Accept()
        {
            if (_box == null || _box.SelectedItem == null)
            {
                return;
            }
            _owner.ReplaceCurrentWord(_box.SelectedItem.ToString());
            Cancel();
            _owner.Focus();
        }
    }

    /// <summary>Call tip: a tool tip at the caret.</summary>
    public class CallTip
    {
        private readonly Scintilla _owner;
        private readonly ToolTip _tip = new ToolTip();

        internal CallTip(Scintilla owner)
        {
            _owner = owner;
        }

        public string Message { get; set; }

        public Color BackColor
        {
            get { return _tip.BackColor; }
            set { _tip.BackColor = value; }
        }

        public void Show()
        {
            if (string.IsNullOrEmpty(Message))
            {
                return;
            }
            Point p = _owner.GetPositionFromCharIndex(Math.Max(0, Math.Min(_owner.SelectionStart, Math.Max(0, _owner.TextLength - 1))));
            _tip.Show(Message, _owner, p.X, p.Y + _owner.Font.Height + 2, 5000);
        }

        public void Hide()
        {
            _tip.Hide(_owner);
        }
    }

    /// <summary>The editor control.</summary>
    public class Scintilla : TextBox
    {
        private readonly ConfigurationManager _configurationManager = new ConfigurationManager();
        private readonly MarginCollection _margins = new MarginCollection();
        private readonly Scrolling _scrolling;
        private readonly NativeInterface _nativeInterface;
        private readonly AutoComplete _autoComplete;
        private readonly CallTip _callTip;
        private char? _pendingChar;

        public Scintilla()
        {
            Multiline = true;
            AcceptsReturn = true;
            AcceptsTab = true;
            WordWrap = false;
            _scrolling = new Scrolling(this);
            _nativeInterface = new NativeInterface(this);
            _autoComplete = new AutoComplete(this);
            _callTip = new CallTip(this);
            Encoding = Encoding.Default;
        }

        public event EventHandler<CharAddedEventArgs> CharAdded;

        public ConfigurationManager ConfigurationManager
        {
            get { return _configurationManager; }
        }

        public AutoComplete AutoComplete
        {
            get { return _autoComplete; }
        }

        public CallTip CallTip
        {
            get { return _callTip; }
        }

        public MarginCollection Margins
        {
            get { return _margins; }
        }

        public Scrolling Scrolling
        {
            get { return _scrolling; }
        }

        public NativeInterface NativeInterface
        {
            get { return _nativeInterface; }
        }

        public bool IsBraceMatching { get; set; }

        public Encoding Encoding { get; set; }

        /// <summary>Caret position (character index).</summary>
        public int CurrentPos
        {
            get { return SelectionStart; }
            set { SelectionStart = Math.Max(0, Math.Min(value, TextLength)); SelectionLength = 0; }
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }

        /// <summary>The word (letters, digits, '_') that touches the position; empty when none.</summary>
        public string GetWordFromPosition(int position)
        {
            string text = Text ?? string.Empty;
            if (position < 0 || position > text.Length)
            {
                return string.Empty;
            }
            int start = position;
            while (start > 0 && IsWordChar(text[start - 1]))
            {
                start--;
            }
            int end = position;
            while (end < text.Length && IsWordChar(text[end]))
            {
                end++;
            }
            return text.Substring(start, end - start);
        }

        internal void ReplaceCurrentWord(string word)
        {
            string text = Text ?? string.Empty;
            int position = Math.Min(SelectionStart, text.Length);
            int start = position;
            while (start > 0 && IsWordChar(text[start - 1]))
            {
                start--;
            }
            int end = position;
            while (end < text.Length && IsWordChar(text[end]))
            {
                end++;
            }
            Text = text.Substring(0, start) + word + text.Substring(end);
            SelectionStart = start + word.Length;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !char.IsControl(e.KeyChar))
            {
                _pendingChar = e.KeyChar;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (_pendingChar.HasValue)
            {
                char ch = _pendingChar.Value;
                _pendingChar = null;
                EventHandler<CharAddedEventArgs> handler = CharAdded;
                if (handler != null)
                {
                    handler(this, new CharAddedEventArgs(ch));
                }
            }
        }
    }
}
