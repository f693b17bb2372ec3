// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// Sign-in service: checks AuthEntity against users.csv and answers with the result codes the
// client interprets (DraviNix ServerLoginService) or with the user's module XML (menu.xml cut to
// the user's rights).
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;
using LanraVel;

namespace EmSocketClient.StandIn
{
    internal static class SignIn
    {
        /// <summary>Refusal codes: unknown user 0, wrong password 40, account expired 30.</summary>
        public const string UnknownUser = "0";
        public const string WrongPassword = "40";
        public const string Expired = "30";

        /// <summary>
        /// Type "Authentication": the user id; "AuthenticationAndUserModuleV2" and "GetUserModule": the
        /// module XML (with UNIQUEID); any refusal: its code. The user is looked up by name or id.
        /// Without a password (the host after sign-in): "ReConnection" the user id (30 when expired),
        /// "GetUserInfo" &lt;UserInfo&gt; (as the module XML without the menu), "AdListbyUserId" an empty list.
        /// </summary>
        public static string Answer(AuthEntity entity)
        {
            DataTable users = StubData.ReadCsv(StubData.PathOf("users.csv"), "users");
            DataRow user = users.Rows.Cast<DataRow>().FirstOrDefault(r =>
                string.Equals((string)r["USERNAME"], entity.UserName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Convert.ToString(r["USERID"]), entity.UserName, StringComparison.Ordinal));
            if (user == null)
                return UnknownUser;
            // Requests of the signed-in data host carry the user but no password.
            switch (entity.Type)
            {
                case "ReConnection":
                    return user["EXPIRY"] != DBNull.Value && (DateTime)user["EXPIRY"] < DateTime.Today ? Expired : Convert.ToString(user["USERID"]);
                case "GetUserInfo":
                    return UserXml(user, "UserInfo").OuterXml;
                case "AdListbyUserId":
                    // No advertisements in the stand-in's data: an empty list.
                    return string.Empty;
            }
            if (!string.Equals(Convert.ToString(user["PASSWORD"]), entity.Password, StringComparison.Ordinal))
                return WrongPassword;
            if (user["EXPIRY"] != DBNull.Value && (DateTime)user["EXPIRY"] < DateTime.Today)
                return Expired;
            switch (entity.Type)
            {
                case "Authentication":
                    return Convert.ToString(user["USERID"]);
                case "AuthenticationAndUserModuleV2":
                case "GetUserModule":
                    return ModuleXml(user);
                default:
                    throw new StandInException(EmErrorType.TcpRequestIllegal, "未知的认证类型: " + entity.Type);
            }
        }

        /// <summary>
        /// &lt;UserModule&gt; with UNIQUEID, USERNAME, ROLEID, EXPIRY, RIGHTS (';'-separated) and the
        /// Menu of menu.xml without the items whose right="..." the user lacks.
        /// </summary>
        private static string ModuleXml(DataRow user)
        {
            string[] rights = Convert.ToString(user["RIGHTS"]).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            XmlDocument doc = UserXml(user, "UserModule");
            XmlElement root = doc.DocumentElement;

            XmlDocument menu = new XmlDocument();
            menu.Load(StubData.PathOf("menu.xml"));
            foreach (XmlElement item in menu.SelectNodes("//Item[@right]").Cast<XmlElement>().ToList())
            {
                if (!rights.Contains(item.GetAttribute("right")))
                    item.ParentNode.RemoveChild(item);
            }
            root.AppendChild(doc.ImportNode(menu.DocumentElement, true));
            return doc.OuterXml;
        }

        /// <summary>&lt;rootName&gt; with UNIQUEID, USERNAME, ROLEID, EXPIRY and RIGHTS of the user.</summary>
        private static XmlDocument UserXml(DataRow user, string rootName)
        {
            string[] rights = Convert.ToString(user["RIGHTS"]).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(rootName);
            doc.AppendChild(root);
            Add(root, "UNIQUEID", Convert.ToString(user["USERID"]));
            Add(root, "USERNAME", Convert.ToString(user["USERNAME"]));
            Add(root, "ROLEID", Convert.ToString(user["ROLEID"]));
            Add(root, "EXPIRY", user["EXPIRY"] == DBNull.Value ? "" : ((DateTime)user["EXPIRY"]).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            Add(root, "RIGHTS", string.Join(";", rights));
            return doc;
        }

        private static void Add(XmlElement parent, string name, string text)
        {
            XmlElement e = parent.OwnerDocument.CreateElement(name);
            e.InnerText = text;
            parent.AppendChild(e);
        }
    }
}
