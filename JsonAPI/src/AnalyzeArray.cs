using Newtonsoft.Json.Linq;

namespace JsonAPI
{
    /// <summary>
    /// 解析json数组
    /// </summary>
    public partial class AnalyzeJson
    {
        /// <summary>
        /// 解析数组属性
        /// </summary>
        /// <param name="prop"></param>
        private void AnalyzeArray(JProperty prop)
        {
            AnalyzeArray((JArray)prop.Value);
        }

        /// <summary>
        /// 解析数组：值直接加入当前元素，对象和数组以"ArrayObject"为Key加为子元素
        /// </summary>
        /// <param name="array"></param>
        private void AnalyzeArray(JArray array)
        {
            JSONElement arrayElement = this.currentElement;
            JSONElement outerParent = this.parentElement;
            foreach (JToken item in array)
            {
                this.currentElement = arrayElement;
                if (item is JValue)
                {
                    this.AddElementInArray((JValue)item);
                    continue;
                }

                this.CreateElement("ArrayObject", true);
                if (item is JArray)
                {
                    this.currentElement.NodeType = "ARRAY";
                    this.AnalyzeArray((JArray)item);
                }
                else
                {
                    this.currentElement.NodeType = "OBJ";
                    this.parentElement = this.currentElement;
                    this.AnalyzeToken(item);
                }
            }

            //恢复为数组元素及其父元素，以便继续解析后面的属性
            this.currentElement = arrayElement;
            this.parentElement = outerParent;
        }
    }
}
