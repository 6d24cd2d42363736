using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using lygame;
using proBrain2048;
using proBrain2048.Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace proBrain2048.Tests
{
    /// <summary>Removes the save folders that the test's games made, when the test ends.</summary>
    public class DeleteSavesAttribute : Xunit.Sdk.BeforeAfterTestAttribute
    {
        public override void After(MethodInfo methodUnderTest)
        {
            foreach (string dir in Game.Dirs)
            {
                if (Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                }
            }
            Game.Dirs.Clear();
        }
    }

    /// <summary>
    /// A fresh scene through the host: the game's singletons emptied, no ad ready, a save folder
    /// of its own unless a restart passes the old one. A command after which the host prints an
    /// error or finds no control fails the test.
    /// </summary>
    public class Game
    {
        public static readonly List<string> Dirs = new List<string>();

        readonly StringWriter m_out = new StringWriter();

        public GameHost Host { get; private set; }
        public string Dir { get; private set; }

        public static Game Start(string dir = null)
        {
            foreach (Type type in new[] { typeof(MainManager), typeof(ToolsManager), typeof(DataManager), typeof(UIManager), typeof(Singleton<HB_DataManager>), typeof(Singleton<Const>) })
            {
                type.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            }
            typeof(UIManager).GetField("m_dicPanelList", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new System.Collections.Generic.Dictionary<string, BasePanel>());
            LyAds.SetReadyForTest(false);
            UnityEngine.Random.InitState(7);
            Game game = new Game { Dir = dir ?? Path.Combine(Path.GetTempPath(), "pb2048-" + Guid.NewGuid().ToString("N")) };
            Dirs.Add(game.Dir);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", game.Dir);
            game.Host = new GameHost(game.m_out);
            game.Host.Build();
            return game;
        }

        public Game Restart()
        {
            return Start(Dir);
        }

        public void Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                m_out.GetStringBuilder().Clear();
                Host.Run(line);
                Assert.DoesNotMatch("(?m)^(error:|no control)", m_out.ToString());
            }
        }

        /// <summary>The game screen, from the start screen's button.</summary>
        public Game Play()
        {
            Run("click PanelRedPacketMain/BtnStart");
            return this;
        }

        public void Launch()
        {
            Run("press 540", "release", "wait 0.3");
        }

        /// <summary>An object under the canvas's Normal, its first part the panel's name.</summary>
        public Transform Find(string path)
        {
            int slash = path.IndexOf('/');
            return Host.Main.m_tranCanvas.Find("Normal/" + (slash < 0 ? path + "(Clone)" : path.Insert(slash, "(Clone)")));
        }

        public string Text(string path)
        {
            return Find(path).GetComponent<Text>().text;
        }

        public Transform Box(int index)
        {
            return Host.Main.m_tranBoxGroup.GetChild(index);
        }

        public int BoxCount => Host.Main.m_tranBoxGroup.childCount;

        public string BoxTexture(int index)
        {
            return Box(index).GetComponent<MeshRenderer>().material.mainTexture.name;
        }

        /// <summary>Lays a free box on the board, as a launched one lies.</summary>
        public void AddFreeBox(BoxType type)
        {
            SingleBoxHandle box = MainManager.Instance.CreateBox(Vector3.zero, type);
            box.SetState(boxState.Free);
        }
    }
}
