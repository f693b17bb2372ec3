/*
 * Holds the settings for one help button: its ID, caption, button image ID and help image. The
 * setters are private, so outside code can only read these values, and they are filled only by
 * LoadState from a memento.
 */
using System.Text;

namespace LorreNor
{
    public class HelpButtonConfig : PersistableObject
    {
        private string _buttonId = null;
        private string _caption = null;
        private string _btnImageId = null;
        private string _helpImage = null;

        public string ButtonID
        {
            get
            {
                return _buttonId;
            }
            private set
            {
                _buttonId = value;
            }
        }

        public string Caption
        {
            get
            {
                return _caption;
            }
            private set
            {
                _caption = value;
            }
        }

        public string BtnImageID
        {
            get
            {
                return _btnImageId;
            }
            private set
            {
                _btnImageId = value;
            }
        }

        public string HelpImage
        {
            get
            {
                return _helpImage;
            }
            private set
            {
                _helpImage = value;
            }
        }

        public override void SaveState(IMemento memento)
        {
        }

        /// <summary>
        /// The memento key for ButtonID is "ID", while the other three properties read keys that
        /// match their own names.
        /// </summary>
        public override void LoadState(IMemento memento)
        {
            this.ButtonID = memento.GetString("ID");
            this.Caption = memento.GetString("Caption");
            this.BtnImageID = memento.GetString("BtnImageID");
            this.HelpImage = memento.GetString("HelpImage");
        }

    }
}
