namespace LorreLio
{
    /// <summary>
    /// 给网页的用户信息(GetUserInfo的json)
    /// </summary>
    public class WebUserInfo
    {
        public string UserID { get; set; }
        public string UserName { get; set; }
        public string RoleID { get; set; }
        public string Telephone { get; set; }
        public string Email { get; set; }
        public string IsDebtMember { get; set; }
    }
}
