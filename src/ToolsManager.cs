/*
 * Lazily created singleton that owns five helper handles, for pictures, delayed calls, audio,
 * effects and the camera, and exposes them through thin forwarding methods. SetComponent must
 * supply the scene's MainMono before Init, because Init passes it to every handle except the delay
 * handle. Until Init runs, the handle fields are null. It also wraps loading from Resources,
 * instantiating and destroying objects. Picture reads are routed back through MainMono, which runs
 * the coroutines.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
using proBrain2048;

namespace proBrain2048
{
    public class ToolsManager
    {
        /// <summary>
        /// Scene component handed to the handles in Init and used for image loading; it is set by
        /// SetComponent.
        /// </summary>
        public MainMono Com;

        public PictureHandle PH = null;
        public DelayHandle DH = null;
        public AudioHandle AH = null;
        public EffectHandle EH = null;
        public CameraHandle CaH = null;



        static ToolsManager instance = null;

        /// <summary>
        /// Each call builds fresh handles; the handles it replaces are not cleared here.
        /// </summary>
        public void Init()
        {
            PH = new PictureHandle();
            PH.SetCom(Com);
            DH = new DelayHandle();
            DH.Init();
            AH = new AudioHandle();
            AH.SetCom(Com);
            AH.Init();
            EH = new EffectHandle();
            EH.SetCom(Com);
            EH.Init();
            CaH = new CameraHandle();
            CaH.SetCom(Com);
        }

        /// <summary>
        /// Assumes Init has run: unlike RemoveAllDelay and FixedUpdate, it does not check the
        /// handles for null.
        /// </summary>
        public void RemoveAtAll()
        {
            PH.RemoveAtAll();
            DH.RemoveAtAll();
            AH.RemoveAtAll();
            EH.RemoveAtAll();
            CaH.RemoveAtAll();

        }

        public void RemoveAtAllEffect()
        {
            EH.RemoveAtAll();
        }

        /// <summary>
        /// The null check lets this run before Init has created the camera handle.
        /// </summary>
        public void FixedUpdate()
        {
            if (CaH != null)
            {
                CaH.FixedUpdate();
            }
        }

        //保存图片
        public Texture SavePicture(int index)
        {
            return PH.SavePicture(index);
        }

        public Texture SaveWinPicture()
        {
            return PH.SaveWinPicture();
        }

        public void SetComponent(MainMono com)
        {
            Com = com;
        }

        /// <summary>
        /// Returns the strDelay record from the delay handle; passing it to
        /// RemoveAllDelay(strDelay) hands it back to the same handle.
        /// </summary>
        public strDelay DelayCall(float time, Action callback)
        {
            return DH.DelayCall(time, callback);
        }

        public void RemoveAllDelay(strDelay data)
        {
            DH.RemoveAllDelay(data);
        }

        public void PlayBgAudio(int index, bool loop = false)
        {
            AH.PlayBGIndex(index);
        }

        public void PlayAudio(int index, bool loop = false)
        {
            AH.PlayIndex(index, loop);
        }


        public void StopAudio(int index)
        {
            AH.StopIndex(index);
        }

        public void SwitchBgAudio(bool bo)
        {
            AH.SwitchBgAudio(bo);
        }

        public void SwitchAudio(bool bo)
        {
            AH.SwitchAudio(bo);
        }

        public GameObject ShowEffect(string str, Vector3 pos, Vector3 rota,float lifeSeconds = 0, Transform parent = null)
        {
            return EH.ShowEffect(str, pos, rota,lifeSeconds,parent);
        }

        public GameObject ShowTextEffect(string str, Vector3 pos, Vector3 rota,float lifeSeconds = 0, Transform parent = null,string parameter = "")
        {
            return EH.ShowTextEffect(str, pos, rota, lifeSeconds, parent,parameter);
        }

        public void HideEffect(GameObject obj)
        {
            EH.HideEffect(obj);
        }

        public void SetCamera(Vector3 pos)
        {
            CaH.SetCameraPos(pos);
        }


        /// <summary>
        /// 设置强制镜头
        /// </summary>
        /// <param name="pos"></param>
        public void SetMandatoryCamera(Vector3 pos)
        {
            CaH.SetMandatoryCamera(pos);
        }


        /// <summary>
        /// 设置强制镜头 角度
        /// </summary>
        /// <param name="rota"></param>
        public void SetMandatoryCameraRota(Vector3 rota)
        {
            CaH.SetMandatoryCameraRota(rota);
        }

        /// <summary>
        /// 移动镜头
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="time"></param>
        /// <param name="callback"></param>
        public void SetAnimCamera(Vector3 pos, float time, Action callback = null)
        {
            CaH.AnimSetToPos(pos, time, callback);
        }
        //修改镜头位置
        public void SetAnimCamera2(Vector3 pos)
        {
            CaH.AnimSetToPos2(pos);
        }

        //修改镜头视角
        public void SetFieldOfView(float view, float time)
        {
            CaH.SetFieldOfView(view, time);
        }


        /// <summary>
        /// This parameterless overload clears all of the delay handle's entries at once and does
        /// nothing before Init.
        /// </summary>
        public void RemoveAllDelay()
        {
            if (DH != null)
            {
                DH.RemoveAtAll();
            }
        }


        /// <summary>
        /// 加载prefab物体
        /// </summary>
        /// <param name="str"></param>
        /// <param name="pos"></param>
        /// <param name="rota"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public GameObject ResourcesLoad(string str, Vector3 pos, Quaternion rota, Transform parent)
        {
            return __ResourcesLoad(str, pos, rota, parent);
        }

        /// <summary>
        /// 加载prefab物体
        /// </summary>
        /// <param name="str">地址</param>
        /// <returns></returns>
        public GameObject ResourcesLoad(string str)
        {
            // Places the instance at the origin with no rotation and no parent, so it lands at the
            // scene root.
            return __ResourcesLoad(str, Vector3.zero, Quaternion.identity, null);
        }

        /// <summary>
        /// 加载贴图
        /// </summary>
        /// <param name="str">地址</param>
        /// <returns></returns>
        public Texture ResourcesLoadTexture(string str)
        {
            return __ResourcesLoadTexture(str);
        }


        /// <summary>
        /// 清除GameObject
        /// </summary>
        /// <param name="obj"></param>
        public void DestroyObj(GameObject obj)
        {
            __DestroyObj(obj);
        }

        public void GetPicture(int index, RawImage raw)
        {
            // Goes through MainMono because loading runs in its coroutines; the RawImage fills in
            // later, not by the time this returns.
            Com.ReadPicture(index, raw);
        }

        public void ReadNetImage2(string pathf, Vector2 size, RawImage raw)
        {
            Com.ReadNetImage2(pathf, size, raw);
        }







        GameObject __ResourcesLoad(string str, Vector3 pos, Quaternion rota, Transform parent)
        {
            // Resources.Load returns null for a missing path; the miss is only logged, so callers
            // must check the result for null.
            UnityEngine.Object obj = Resources.Load(str);
            if (obj != null)
            {
                // The as cast also yields null when the asset exists but is not a GameObject, such
                // as a texture, and that case is not logged.
                return GameObject.Instantiate(obj, pos, rota, parent) as GameObject;
            }
            else
            {
                Debug.Log("MainManager __ResourcesLoad Resources load target is null");
            }

            return null;
        }

        Texture __ResourcesLoadTexture(string str)
        {
            UnityEngine.Object obj = Resources.Load(str);
            if (obj != null)
            {
                // Same rule for textures: an asset of another type returns null without a log
                // message.
                return obj as Texture;
            }
            else
            {
                Debug.Log("MainManager __ResourcesLoadTexture Resources load target is null:" + str);
            }

            return null;
        }

        /// <summary>
        /// Destroy takes effect at the end of the frame; the caller's variable still refers to the
        /// destroyed object.
        /// </summary>
        void __DestroyObj(GameObject obj)
        {
            // Unity's overloaded null check also treats an already destroyed object as null, so a
            // second destroy of the same object is skipped.
            if (obj != null)
            {
                GameObject.Destroy(obj);
            }
        }



        private ToolsManager()
        {
        }

        /// <summary>
        /// Created on first access; the private constructor keeps other code from making a second
        /// instance.
        /// </summary>
        public static ToolsManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ToolsManager();
                }

                return instance;
            }
        }
    }
}
