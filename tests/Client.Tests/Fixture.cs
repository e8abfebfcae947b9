using System;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the player's static state (the engine, ELTEVIKFrame): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Client.Tests
{
    /// <summary>A fresh player with its own persistent folder, started on a scene as the player starts it.</summary>
    public abstract class PlayerTest : IDisposable
    {
        protected PlayerTest()
        {
            Engine.Reset();
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
        }

        protected static void Start(string scene = "Login")
        {
            UnityPlayer.Player.Start(scene);
        }

        /// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
        protected static bool RunUntil(Func<bool> condition, double seconds = 5)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                UnityPlayer.Player.RunFor(0.05);
                if (condition()) return true;
            }
            return condition();
        }

        public void Dispose()
        {
            if (ELTEVIKFrame.Instance != null) { ELTEVIKFrame.LoginSocket.CloseSoket(); ELTEVIKFrame.GameSocket.CloseSoket(); }
            Engine.Reset();
        }
    }
}
