/*
 * Unity entry component that writes first-run PlayerPrefs defaults, hands itself to the
 * MainManager, ToolsManager, DataManager and UIManager singletons, and initialises them in that
 * order. It then enters the game and shows the opening panels. After startup it passes Unity's
 * frame, physics and once-a-second ticks on to those managers. Because the managers are plain
 * classes, they also use it to run image-loading coroutines. These load bundled house pictures
 * from Resources, saved pictures from the persistent data folder, and remote images over HTTP,
 * with a bundled default texture when a local load fails.
 */
using System.Collections;
using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using DG.Tweening;
using proBrain2048;

namespace proBrain2048
{
    public class MainMono
        : MonoBehaviour
    {

        /// <summary>
        /// Root UI canvas; UIManager instantiates every panel under it and then moves it into its
        /// Normal or Tips child.
        /// </summary>
        public Transform m_tranCanvas;
        public Transform m_tranEffectGroup;
        public Transform m_tranBg;
        public Transform m_tranBoxGroup;


        public RenderTexture m_renGet;
        public RenderTexture m_renWin;
        public AudioSource m_auBG;
        public AudioSource m_auFront;
        public AudioSource m_auFront2;
        public AudioSource m_auFront3;
        public AudioSource m_auFront4;
        public AudioSource m_auFront5;
        public AudioSource m_auFrontLoop;
        /// <summary>
        /// Name and icon data that UIManager.SetPanelDividendsData hands to the dividends panel,
        /// together with the icon asset below.
        /// </summary>
        public TextAsset m_txtDataName;
        public TextAsset m_txtDataIcon;

        public Color[] defaultHouseBgColor;

        public void ReadPicture(int index, RawImage raw)
        {
            __ReadPicture(index, raw);
        }

        /// <summary>
        /// Because callback is an Action, this call resolves to the private LoadImage overload that
        /// reports the texture, not the overload that fills a RawImage.
        /// </summary>
        public void ReadNetImage(string pathf, Action<object> callback)
        {
            StartCoroutine(LoadImage(pathf, callback));

        }

        public void ReadWinPicture(RawImage raw)
        {
            __ReadWinPicture(raw);
        }

        /// <summary>
        /// Downloads with UnityWebRequest rather than WWW; on failure it only logs, so raw keeps
        /// whatever texture it already had.
        /// </summary>
        public void ReadNetImage2(string pathf, Vector2 size, RawImage raw)
        {
            StartCoroutine(GetText(pathf, size, raw));
        }

        void Start()
        {
            // Defaults are written on the first run only, before MyBest has ever been saved.
            if (!PlayerPrefs.HasKey("MyBest"))
            {
                PlayerPrefs.SetInt("MyParameter1", 1);
                PlayerPrefs.SetInt("MyParameter2", 1);
                PlayerPrefs.SetInt("CurLevel", 1);
                PlayerPrefs.SetInt("MyMoney", 0);
                PlayerPrefs.SetInt("MyBest", 0);

                PlayerPrefs.SetString("FMouseSwitch", "true");
                PlayerPrefs.SetString("BGSoundSwitch", "true");
                PlayerPrefs.SetString("ShakeSwitch", "true");
            }

            // Caps rendering at 60 frames per second.
            Application.targetFrameRate = 60;

            // Each manager receives this component before its Init runs, since ToolsManager.Init
            // passes Com to the handles it creates; EnterGame runs only after all four managers
            // are initialised.
            MainManager.Instance.SetComponent(this);
            MainManager.Instance.Init();
            ToolsManager.Instance.SetComponent(this);
            ToolsManager.Instance.Init();
            DataManager.Instance.SetComponent(this);
            DataManager.Instance.Init();
            UIManager.Instance.SetComponent(this);
            UIManager.Instance.Init();
            MainManager.Instance.EnterGame();

            UIManager.Instance.ShowPanel<PanelScrollTip>();
            UIManager.Instance.ShowPanel<PanelRedPacketMain>();

            ToolsManager.Instance.PlayBgAudio(0, false);

            // Runs for the life of this component; Unity stops the coroutine when the object is
            // disabled or destroyed.
            StartCoroutine(OnOneSecond());

        }

        void FixedUpdate()
        {
            ToolsManager.Instance.FixedUpdate();
        }


        void Update()
        {
            MainManager.Instance.InvokeUpdate();
            // Pressing Q rewrites the saved level, money and best score to their first-run values,
            // but sets both parameters to 10 instead of 1; the three switch strings are left as
            // they are.
            if (Input.GetKeyDown(KeyCode.Q))
            {
                PlayerPrefs.SetInt("CurLevel", 1);
                PlayerPrefs.SetInt("MyMoney", 0);
                PlayerPrefs.SetInt("MyBest", 0);

                PlayerPrefs.SetInt("MyParameter1", 10);
                PlayerPrefs.SetInt("MyParameter2", 10);


            }
        }



        /// <summary>
        /// WaitForSeconds follows Time.timeScale, so the tick slows when the time scale is lowered
        /// and stops while it is zero.
        /// </summary>
        IEnumerator OnOneSecond()
        {
            while (true)
            {
                yield return new WaitForSeconds(1.0f);
                MainManager.Instance.InvokeOneSecond();
            }
        }

        /// <summary>
        /// 读取图片
        /// </summary>
        /// <param name="index"></param>
        /// <param name="raw"></param>
        void __ReadPicture(int index, RawImage raw)
        {
            // A bundled picture wins; only when none is found does the method fall back to the jpg
            // in the persistent data folder, so index 40 reads House40.jpg from there.
            if (__GetHouseDefault(index, raw))
            {
                return;
            }

            string _Path = "file:///" + Application.persistentDataPath + "/House" + index.ToString() + ".jpg";
            StartCoroutine(LoadImage(_Path, raw));
        }

        bool __GetHouseDefault(int index, RawImage raw)
        {
            // Only indices up to 36 are looked up in Resources, so index 5 loads
            // LobbyPicture/house5; raw is assigned even when the load returns null, which leaves
            // it blank until the file fallback finishes.
            if (index <= 36)
            {
                UnityEngine.Texture tex = Resources.Load("LobbyPicture/house" + index) as UnityEngine.Texture;

                if (raw != null)
                {
                    raw.texture = tex;
                }

                if (tex != null)
                {
                    return true;
                }
                return false;
            }
            return false;
        }


        void __ReadWinPicture(RawImage raw)
        {
            string _Path = "file:///" + Application.persistentDataPath + "/Win.jpg";
            StartCoroutine(LoadImage(_Path, raw));
        }

        public IEnumerator LoadImage(string path, RawImage callback)
        {
            using (WWW www = new WWW(path))
            {
                yield return www;
                // Both a reported error and a request that is not done leave the RawImage showing
                // the bundled default texture rather than nothing.
                if (www.error != null)
                {
                    if (callback != null)
                    {
                        UnityEngine.Texture tex = Resources.Load("Default/6666667") as UnityEngine.Texture;
                        callback.texture = tex;
                    }
                }
                else if (www.isDone)
                {
                    if (callback != null)
                    {
                        callback.texture = www.texture;

                    }
                }
                else
                {
                    if (callback != null)
                    {
                        UnityEngine.Texture tex = Resources.Load("Default/6666667") as UnityEngine.Texture;
                        callback.texture = tex;
                    }
                }
            }
        }


        /// <summary>
        /// On error the callback gets null, so the caller knows the load failed.
        /// </summary>
        IEnumerator LoadImage(string pathf, Action<object> callback)
        {
            using (WWW www = new WWW(pathf))
            {
                yield return www;
                if (www.error != null)
                {
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
                else if (www.isDone && callback != null)
                {
                    callback(www.texture);
                }
            }
        }


        IEnumerator GetText(string pathf, Vector2 size, RawImage raw)
        {
            using (UnityWebRequest www = UnityWebRequest.Get(pathf))
            {
                yield return www.Send();
                // Network errors and HTTP error statuses are handled the same way.
                if (www.isNetworkError || www.isHttpError)
                {

                    Debug.Log(www.error);
                }
                else
                {
                    //有网络就下载图片
                    //下载长宽高
                    int width = (int)size.x;//宽
                    int height = (int)size.y;//高
                    byte[] data = www.downloadHandler.data;//把图片像素转为数据流
                    Texture2D tex = new Texture2D(width, height);

                    //LoadImage执行完成之后会自动修改Texture2D的长宽高  
                    tex.LoadImage(data);
                    // The texture is attached to raw before UnloadUnusedAssets runs, so the new
                    // image is already referenced by the UI when unused assets are swept.
                    yield return new WaitForSeconds(0.01f);
                    raw.texture = tex;
                    yield return new WaitForSeconds(0.01f);
                    Resources.UnloadUnusedAssets();
                }
            }
        }


    }
}
