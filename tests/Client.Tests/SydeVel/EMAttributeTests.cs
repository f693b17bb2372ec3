using System;
using System.IO;
using System.Xml.Serialization;
using LanraVel;
using SydeVel;
using WellaNia.XtraEditors;
using Xunit;

namespace Client.Tests.SydeVel
{
    // A layout attribute written like 038's SpecialAttribute classes: its XML tag is deserialised by type, then
    // ParseXml applies it to the created component.
    public class CaptionAttribute : EMAttribute
    {
        [XmlAttribute] public string SerialName { get; set; }
        [XmlAttribute] public string Caption { get; set; }

        public override void ParseXml(IEMComponenet i, string xml)
        {
            i.EMName = SerialName;
            ((System.Windows.Forms.Control)i).Text = Caption;
        }
    }

    public class BareAttribute : EMAttribute { }

    [Collection("WinForms")]
    public class EMAttributeTests
    {
        static EMAttribute FromTag(string xml, Type type)
        {
            using (var reader = new StringReader(xml))
                return (EMAttribute)new XmlSerializer(type).Deserialize(reader);
        }

        [Fact]
        public void ParseXmlReadsTheTagIntoTheComponent()
        {
            string xml = "<CaptionAttribute SerialName=\"txtBondName\" Caption=\"债券简称\" />";
            IEMView view = FromTag(xml, typeof(CaptionAttribute));
            var edit = new EMTextEdit();
            view.ParseXml(edit, xml);
            Assert.Equal("txtBondName", edit.EMName);
            Assert.Equal("债券简称", edit.Text);
        }

        [Fact]
        public void BaseLeavesTheComponentAloneAndMakesSubclassesWriteTheRest()
        {
            IEMView view = FromTag("<BareAttribute />", typeof(BareAttribute));
            var edit = new EMTextEdit { EMName = "keep" };
            view.ParseXml(edit, "<BareAttribute />");
            Assert.Equal("keep", edit.EMName);
            Assert.Throws<NotImplementedException>(() => view.ParseXml(edit));
            Assert.Throws<NotImplementedException>(() => view.GeneraterXml());
        }
    }
}
