/*
 * Checks the ToolsManager services. These are delayed calls that follow scaled time, a small pool
 * of effect audio sources, effects removed after their life, camera moves, and pictures saved to
 * and read from the save folder.
 */
using System.IO;
using proBrain2048;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace proBrain2048.Tests
{
    [DeleteSaves]
    public class ToolsTests
    {
        [Fact]
        public void ADelayFiresOnceAfterItsTimeNotWhilePausedNorWhenCancelled()
        {
            Game game = Game.Start();
            int fired = 0, cancelled = 0;
            ToolsManager.Instance.DelayCall(0.5f, () => fired++);
            // DelayCall returns a handle, and RemoveAllDelay with that handle cancels just this
            // call.
            strDelay other = ToolsManager.Instance.DelayCall(0.5f, () => cancelled++);
            ToolsManager.Instance.RemoveAllDelay(other);
            // 0.4 of the 0.5 seconds pass. The next full second at timeScale 0 adds nothing, so
            // nothing has fired yet.
            game.Run("wait 0.4");
            Time.timeScale = 0;
            game.Run("wait 1");
            Assert.Equal(0, fired);
            Time.timeScale = 1;
            // The extra 0.2 crosses 0.5 and fires the call once. The further second shows it does
            // not repeat.
            game.Run("wait 0.2", "wait 1");
            Assert.Equal(1, fired);
            Assert.Equal(0, cancelled);
        }

        [Fact]
        public void AudioPlaysOnIdleSourcesStopsAndSwitches()
        {
            Game game = Game.Start();
            MainMono main = game.Host.Main;
            // The second call finds m_auFront busy and takes m_auFront2. The looping call takes
            // m_auFrontLoop, so m_auFront3 stays idle.
            ToolsManager.Instance.PlayAudio(0);
            ToolsManager.Instance.PlayAudio(0);
            ToolsManager.Instance.PlayAudio(0, true);
            Assert.True(main.m_auFront.isPlaying && main.m_auFront2.isPlaying && main.m_auFrontLoop.loop);
            Assert.False(main.m_auFront3.isPlaying);

            // StopAudio stops both the one-shot source and the loop source for that clip.
            ToolsManager.Instance.StopAudio(0);
            Assert.False(main.m_auFront.isPlaying || main.m_auFrontLoop.isPlaying);
            ToolsManager.Instance.SwitchAudio(false);
            // Both switches mute rather than stop, so the background music keeps playing silently.
            ToolsManager.Instance.SwitchBgAudio(false);
            Assert.True(main.m_auFront4.mute && main.m_auBG.mute);
            Assert.True(main.m_auBG.isPlaying);
        }

        [Fact]
        public void AnEffectWithALifeIsGoneAfterIt()
        {
            Game game = Game.Start();
            Transform group = game.Host.Main.m_tranEffectGroup;
            // The life of 1 puts the text effect under the effect group, since no parent is given,
            // and removes it after about a second. The life of 0 effect under m_tranBg stays until
            // RemoveAtAllEffect clears it.
            GameObject text = ToolsManager.Instance.ShowTextEffect("Effect/TextEffect", new Vector3(1, 2, 3), Vector3.zero, 1, null, "+8");
            ToolsManager.Instance.ShowEffect("Effect/TextEffect", Vector3.zero, Vector3.zero, 0, game.Host.Main.m_tranBg);
            Assert.Equal("+8", text.GetComponent<Text>().text);
            Assert.Equal(new Vector3(1, 2, 3).ToString(), text.transform.position.ToString());
            Assert.Equal(1, group.childCount);

            game.Run("wait 1.1");
            Assert.Equal(0, group.childCount);
            Assert.Equal(1, game.Host.Main.m_tranBg.childCount);
            ToolsManager.Instance.RemoveAtAllEffect();
            Assert.Equal(0, game.Host.Main.m_tranBg.childCount);
        }

        [Fact]
        public void TheCameraArrivesAndCallsBack()
        {
            Game game = Game.Start();
            bool arrived = false;
            // The camera moves toward y 6 over 0.5 seconds. The callback runs only on arrival.
            ToolsManager.Instance.SetAnimCamera(new Vector3(0, 6, -3), 0.5f, () => arrived = true);
            ToolsManager.Instance.SetFieldOfView(40, 0.5f);
            game.Run("wait 0.25");
            Assert.False(arrived);
            // Halfway through, y is about 3.
            Assert.Equal(3, Camera.main.transform.position.y, 1);
            game.Run("wait 0.3");
            Assert.True(arrived);
            Assert.Equal(new Vector3(0, 6, -3).ToString(), Camera.main.transform.position.ToString());
            Assert.Equal(40, Camera.main.fieldOfView, 3);

            // SetCamera moves the camera over time, so a wait is needed before y reads about 0.
            ToolsManager.Instance.SetCamera(new Vector3(0, 0, 0));
            game.Run("wait 1");
            Assert.Equal(0, Camera.main.transform.position.y, 1);
            // SetMandatoryCameraRota applies the rotation at once, with no wait.
            ToolsManager.Instance.SetMandatoryCameraRota(new Vector3(0, 90, 0));
            Assert.Equal(90, Camera.main.transform.eulerAngles.y, 2);
        }

        [Fact]
        public void APictureSavedIsReadBackAndAMissingOneGivesTheDefault()
        {
            Game game = Game.Start();
            Texture2D shot = new Texture2D(2, 2);
            shot.LoadImage(new byte[] { 1, 2, 3 });
            Graphics.Blit(shot, game.Host.Main.m_renGet);
            // SavePicture(40) writes the render texture's image to House40.jpg in the save folder,
            // and the test expects the blitted bytes back unchanged.
            ToolsManager.Instance.SavePicture(40);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(game.Dir, "House40.jpg")));

            RawImage saved = new GameObject("saved").AddComponent<RawImage>();
            RawImage missing = new GameObject("missing").AddComponent<RawImage>();
            // GetPicture loads asynchronously, hence the wait. Index 41 has no file, so its image
            // gets the default texture.
            ToolsManager.Instance.GetPicture(40, saved);
            ToolsManager.Instance.GetPicture(41, missing);
            game.Run("wait 0.1");
            Assert.Equal(new byte[] { 1, 2, 3 }, ((Texture2D)saved.texture).EncodeToJPG());
            Assert.Equal("6666667", missing.texture.name);

            // The win picture saved and read back encodes to no bytes here. Both URL readers load
            // House40.jpg, one through a callback and one straight into the RawImage.
            ToolsManager.Instance.SaveWinPicture();
            game.Host.Main.ReadWinPicture(missing);
            object read = null;
            game.Host.Main.ReadNetImage("file://" + Path.Combine(game.Dir, "House40.jpg"), t => read = t);
            ToolsManager.Instance.ReadNetImage2("file://" + Path.Combine(game.Dir, "House40.jpg"), new Vector2(4, 4), saved);
            game.Run("wait 0.2");
            Assert.Empty(((Texture2D)missing.texture).EncodeToJPG());
            Assert.Equal(new byte[] { 1, 2, 3 }, ((Texture2D)read).EncodeToJPG());
            Assert.Equal(new byte[] { 1, 2, 3 }, ((Texture2D)saved.texture).EncodeToJPG());
        }
    }
}
