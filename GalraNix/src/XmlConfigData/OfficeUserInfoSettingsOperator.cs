/*
 * Stores one OfficeUserInfo as JSON under OfficeUserInfoKey through
 * OfficeSettingsOperator.DefaultInstance, and reads it back. The user name is always AES-encrypted
 * before saving, and the password only when IsKeepPwd is set, otherwise it is cleared. Both
 * readers decrypt the non-empty fields.
 */
using LanraVel;
using GalraNix.Const;
using GalraNix.Entity;
using GalraNix.Helper;
using System;

namespace GalraNix.XmlConfigData
{
    public class OfficeUserInfoSettingsOperator
    {

        /// <summary>
        /// Changes the passed object in place: afterwards UserName holds ciphertext and UserPwd
        /// holds ciphertext or null.
        /// </summary>
        public static void SaveUserInfos(OfficeUserInfo userInfo)
        {


            userInfo.UserName = AESHelper.Encrypt(userInfo.UserName);
            if(userInfo.IsKeepPwd)
            userInfo.UserPwd = AESHelper.Encrypt(userInfo.UserPwd);
            else
                userInfo.UserPwd = null;

            var json = JSONHelper.SerializeObject(userInfo);
            ConfigurationAdd configuration = new ConfigurationAdd();
            configuration.Key = ConstOfficeSettings.OfficeUserInfoKey;
            configuration.Value = json;
            var operation =OfficeSettingsOperator.DefaultInstance;
            // Add replaces any entry with the same key, then saves the file.
            operation.Add(new ConfigurationAdd[]{configuration});
        }

        public static OfficeUserInfo GetUserInfos()
        {
            var config= OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.OfficeUserInfoKey);
            // A missing entry or a whitespace-only value means nothing is stored, so null is
            // returned.
            if (config == null || config.Value.Trim().Length<1)
            {
                return null;
            }
            var userInfo = JSONHelper.DeserializeObject<OfficeUserInfo>(config.Value);
            userInfo.UserName = string.IsNullOrEmpty(userInfo.UserName) ? userInfo.UserName : AESHelper.Decrypt(userInfo.UserName);
            
            userInfo.UserPwd=string.IsNullOrEmpty(userInfo.UserPwd)? userInfo.UserPwd:AESHelper.Decrypt(userInfo.UserPwd);            
            return userInfo;
        }

        /// <summary>
        /// Same lookup as GetUserInfos, but only the decrypted name, the password and IsKeepPwd are
        /// passed to a new OfficeUserInfo.
        /// </summary>
        public static OfficeUserInfo GetUserInfo_New()
        {
            var config = OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.OfficeUserInfoKey);
            if (config == null || config.Value.Trim().Length < 1)
            {
                return null;
            }
            var userInfo = JSONHelper.DeserializeObject<OfficeUserInfo>(config.Value);
            string userName = string.IsNullOrEmpty(userInfo.UserName) ? userInfo.UserName : AESHelper.Decrypt(userInfo.UserName);

            string userPwd = string.IsNullOrEmpty(userInfo.UserPwd) ? userInfo.UserPwd : AESHelper.Decrypt(userInfo.UserPwd);
            OfficeUserInfo uInfo = new OfficeUserInfo(userName, userPwd,userInfo.IsKeepPwd);

            return uInfo;
        }
    }
}
