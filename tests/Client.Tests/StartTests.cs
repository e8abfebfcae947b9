/*
 * Starts the client from nothing and checks that the login screen comes up, with the manager
 * components and the login fields present in the UI tree.
 */
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    public class StartTests : PlayerTest
    {
        [Fact]
        public void StartBuildsLoginSceneAndAppManagerShowsTheLoginScreen()
        {
            Start();
            // Start only begins the load; the login manager becomes active on a later frame, hence
            // the wait.
            Assert.True(RunUntil(() => LoginManager.Instance != null && LoginManager.Instance.gameObject.activeInHierarchy));
            GameObject manager = GameObject.Find("Manager");
            Assert.NotNull(manager.GetComponent<UIManage>());
            Assert.NotNull(manager.GetComponent<SocketManage>());
            Assert.NotNull(ELTEVIKFrame.Instance);
            string tree = UnityPlayer.Player.Tree("UI Root");
            Assert.Contains("UI_iptLoginUsername", tree);
            Assert.Contains("UI_BtnLogin", tree);
        }
    }
}
