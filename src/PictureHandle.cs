using System.IO;
using UnityEngine;

namespace proBrain2048
{
    /// <summary>
    /// Saves what the render textures hold as JPG files in persistentDataPath, where MainMono's
    /// ReadPicture (House{index}.jpg) and ReadWinPicture (Win.jpg) read them back.
    /// </summary>
    public class PictureHandle
    {
        private MainMono Com;
        private Texture2D m_texGet;
        private Texture2D m_texWin;

        public void SetCom(MainMono com)
        {
            Com = com;
        }

        public Texture SavePicture(int index)
        {
            m_texGet = __Save(Com.m_renGet, "/House" + index + ".jpg");
            return m_texGet;
        }

        public Texture SaveWinPicture()
        {
            m_texWin = __Save(Com.m_renWin, "/Win.jpg");
            return m_texWin;
        }

        public void RemoveAtAll()
        {
            m_texGet = null;
            m_texWin = null;
        }

        Texture2D __Save(RenderTexture ren, string fileName)
        {
            RenderTexture.active = ren;
            Texture2D tex = new Texture2D(ren.width, ren.height);
            tex.ReadPixels(new Rect(0, 0, ren.width, ren.height), 0, 0);
            RenderTexture.active = null;
            File.WriteAllBytes(Application.persistentDataPath + fileName, tex.EncodeToJPG());
            return tex;
        }
    }
}
