using System;
using System.Collections.Generic;
using DorsaTec;
using EmSocketClient;
using LanraVel;
using Xunit;

namespace Client.Tests.DorsaTec
{
    /// <summary>User data kept by the server: the five-field sync commands of QueryUserInfo and OperateUserData objects.</summary>
    public class UserDataTests
    {
        // A fresh user per run: the server keeps user data between runs.
        private readonly string _user = "t" + Guid.NewGuid().ToString("N");

        private string[] Sync(string service, string syncType, string command)
        {
            string request = string.Join("\r\n", "7", _user, service, syncType, command);
            return new DataQuery().QueryUserInfo(request).ToString().Split(new[] { "\r\n" }, 5, StringSplitOptions.None);
        }

        [Fact]
        public void UploadedUserBlocksAreDownloadedAgain()
        {
            Assert.Equal("true", Sync("MyStockService", "1", "自选股\r\n600901.SH,000902.SZ")[4]);

            string[] reply = Sync("MyStockService", "2", "");

            Assert.Equal(new[] { "7", _user, "MyStockService", "2", "自选股\r\n600901.SH,000902.SZ" }, reply);
        }

        [Fact]
        public void MergeAddsTheClientsNewLinesAndEachStoreChangesTheVersion()
        {
            Assert.Equal(new[] { "0", "false" }, new[] { Sync("MyStockService", "2", "")[3], Sync("MyStockService", "2", "")[4] });
            Sync("MyStockService", "1", "a\r\nb");
            string version = Sync("UserDataUpdateRecordService", "temp", "MyStockService")[4];

            Assert.Equal("a\r\nb\r\nc", Sync("MyStockService", "3", "b\r\nc")[4]);
            Assert.NotEqual(version, Sync("UserDataUpdateRecordService", "temp", "MyStockService")[4]);
            Assert.NotEmpty(version);
        }

        [Fact]
        public void OperateUserDataStoresAnObjectAndReadsItBack()
        {
            UserDataInfo save = new UserDataInfo { UserId = _user, ObjectType = ObjectTypeEnum.UserBlock, Id = "b1", UserDataObject = new List<string> { "600901.SH", "688901.SH" } };
            Assert.Equal(true, ((MessageEntity)new DataQuery().OperateUserData(save)).MsgBody);

            object back = ((MessageEntity)new DataQuery().OperateUserData(new UserDataInfo { UserId = _user, ObjectType = ObjectTypeEnum.UserBlock, Id = "b1" })).MsgBody;
            object other = ((MessageEntity)new DataQuery().OperateUserData(new UserDataInfo { UserId = _user, ObjectType = ObjectTypeEnum.UserBlock, Id = "b2" })).MsgBody;

            Assert.Equal(new List<string> { "600901.SH", "688901.SH" }, back);
            Assert.Null(other);
            Assert.Equal(EmErrorType.ENT_CONDITION_ERROR, Assert.Throws<EmQueryException>(() => new DataQuery().OperateUserData(new UserDataInfo())).ErrorType);
        }
    }
}
