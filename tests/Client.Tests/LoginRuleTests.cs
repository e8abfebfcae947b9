/*
 * Checks two login-side decoders directly, without the UI: DES decryption of a host list, and the
 * logon-success handler that fills DataManager's UserData from a fixed part followed by entries
 * that each describe their own size and type.
 */
using ELTEVIK.NET;
using Xunit;

namespace Client.Tests
{
    public class LoginRuleTests : PlayerTest
    {
        [Fact]
        public void DecryptDesReadsAnIpListAndGivesBackWhatIsNotCiphertext()
        {
            // "127.0.0.1|127.0.0.2" encrypted as the download hosts serve it (key DES_KEY_)
            Assert.Equal("127.0.0.1", galbeto.CryptoHelper.DecryptDes("3htjbHmyPBPnzYehqtNaOv==", "DES_KEY_PLACEHOLDER"));
            // Text that is not Base64 ciphertext comes back unchanged instead of raising an error.
            Assert.Equal("not base64", galbeto.CryptoHelper.DecryptDes("not base64", "DES_KEY_PLACEHOLDER"));
        }

        [Fact]
        public void LogonSuccessDecodesTheUserAndItsDescribedData()
        {
            Start();
            // The handler writes into DataManager.Instance.UserData, so the test waits for both to
            // exist before calling it.
            Assert.True(RunUntil(() => DataManager.Instance != null && DataManager.Instance.UserData != null, 2));
            GameServer.Writer w = new GameServer.Writer().Word(3).Byte(1).Byte(0).Byte(2).DWord(4242).DWord(77)
                .DWord(5).Int(6).Int(0).DWord(0).Byte(0).Byte(0).Int(0).Int(9).Int(0).Int(0).Byte(0).Byte(0).Int(0).Int(0).Long(1000)
                .DWord(1).DWord(2).DWord(3).DWord(4).DWord(50).Byte(1).Zero(33);
            byte[] acc = Utility.UTF8ToGBKBytes("账号1");
            // Each described entry is a size word, then a type word, then that many bytes: 账号1 in
            // GBK is 2 + 2 + 1 = 5 bytes.
            w.Word(acc.Length).Word(CmdPlatform.DTP_USER_ACCOUNTS).Bytes(acc, acc.Length);
            w.Word(4).Word(CmdPlatform.DTP_USER_RIGHT).Int(0x100);
            w.Word(200).Word(CmdPlatform.DTP_USER_PASS);   // a describe longer than what is left ends the list
            // The logon command is handed straight to OnMainLogon with the built bytes, so no
            // socket is involved.
            CmdPlatform.OnMainLogon(new CmdCommand { wMainCmdID = 101, wSubCmdID = 110 }, w.ToArray());
            UserData u = DataManager.Instance.UserData;
            Assert.Equal(4242u, u.userID);
            Assert.Equal(GameGender.Female, u.gender);
            Assert.Equal(0, u.tourist);
            Assert.Equal(9, u.ticketCount);
            Assert.Equal(1000, u.gameScore);
            Assert.Equal("账号1", u.dtp_user_accounts);
            Assert.Equal(0x100, u.UserRight);
            Assert.Null(u.dtp_user_pass);
        }
    }
}
