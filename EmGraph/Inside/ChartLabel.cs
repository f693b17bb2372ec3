namespace EmGraph.Inside
{
    /// <summary>图表标题：文字、是否显示、字体选项</summary>
    public class ChartLabel
    {
        public ChartLabel(string text)
        {
            Text = text;
            IsVisible = true;
            FontSpec = new LabelFontSpec();
        }

        public string Text { get; set; }

        public bool IsVisible { get; set; }

        public LabelFontSpec FontSpec { get; private set; }
    }

    public class LabelFontSpec
    {
        /// <summary>为 true 时字号不随图的大小缩放</summary>
        public bool IgnoreScale { get; set; }
    }
}
