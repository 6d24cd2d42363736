/*
 * Holds the starting layouts and a value sequence for numbered boxes, and passes box-on-box
 * collisions to the game's main manager. InitBoxData pairs a position and rotation with a BoxType,
 * and CommonHandle keeps four such layouts plus a BoxType sequence as static arrays. MyBoxCollider
 * sits on a box's GameObject and, once given its SingleBoxHandle through SetBox, reports each
 * collision with another object tagged "Box" to MainManager.Instance.CheckBox.
 */
using DG.Tweening;
using Newtonsoft.Json;
using System.Numerics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vector3 = UnityEngine.Vector3;

namespace proBrain2048
{
    /// <summary>
    /// Plain record of one box to place: where it goes, its rotation vector and which numbered type
    /// it is.
    /// </summary>
    public class InitBoxData
    {
        public Vector3 pos;
        public Vector3 rota;
        public BoxType type;
        public InitBoxData(Vector3 pos1, Vector3 rota1, BoxType type1)
        {
            pos = pos1;
            rota = rota1;
            type = type1;
        }
    }    
    /// <summary>
    /// Physics callbacks run on the GameObject this is attached to, so it only receives collisions
    /// when that object has a collider.
    /// </summary>
    public class MyBoxCollider : MonoBehaviour
    {
        /// <summary>
        /// Stays null until SetBox runs, so a collision before that passes null to CheckBox.
        /// </summary>
        private SingleBoxHandle m_box;

        public void SetBox(SingleBoxHandle box)
        {
            m_box = box;
        }

        private void OnCollisionEnter(Collision other)
        {
            // The string comparison is exact and case-sensitive, so only objects whose tag is
            // literally "Box" are reported.
            if (other.gameObject.tag == "Box")
            {
                // Sends this box's handle and the other object's Transform; what the collision
                // means is decided by CheckBox, not here.
                MainManager.Instance.CheckBox(m_box, other.transform);

            }
        }

        private void OnCollisionExit(Collision other)
        {
            if (other.gameObject.tag == "Box")
            {
            }
        }
    }

    public static class CommonHandle
    {
        /// <summary>
        /// Mostly num2, with num4 alternating after the first five entries and a single num8 at the
        /// end.
        /// </summary>
        public static BoxType[] BoxTypes1 = new BoxType[]
        {
            BoxType.num2, BoxType.num2, BoxType.num2, BoxType.num2, BoxType.num2, BoxType.num4, BoxType.num2, BoxType.num4, BoxType.num2, BoxType.num4,BoxType.num2, BoxType.num4, BoxType.num2, BoxType.num4, BoxType.num2, BoxType.num4, BoxType.num2, BoxType.num4, BoxType.num8
        };

        /// <summary>
        /// Five boxes; the first four share one height and depth, and the num8 entry sits higher,
        /// at y 5.134616.
        /// </summary>
        public static InitBoxData[] InitBoxList1 = new InitBoxData[]
        {
            new InitBoxData(new Vector3(1.55f,4.13f,10.56234f),Vector3.zero,BoxType.num2),
            new InitBoxData(new Vector3(0.535f,4.13f,10.56234f),Vector3.zero,BoxType.num4),
            new InitBoxData(new Vector3(-1.505f,4.13f,10.56234f),Vector3.zero,BoxType.num4),
            new InitBoxData(new Vector3(-0.4800001f,4.13f,10.56234f),Vector3.zero,BoxType.num2),
            new InitBoxData(new Vector3(0.02f,5.134616f,10.55f),Vector3.zero,BoxType.num8),
        };

        /// <summary>
        /// Six num4 boxes at one height, spread over three depths.
        /// </summary>
        public static InitBoxData[] InitBoxList2 = new InitBoxData[]
        {
            new InitBoxData(new Vector3(0.51f,3.43f,9.19f),Vector3.zero,BoxType.num4),
            new InitBoxData(new Vector3(1.51f,3.43f,10.279f),Vector3.zero,BoxType.num4),
            new InitBoxData(new Vector3(-1.565339f,3.43f,9.177666f),Vector3.zero,BoxType.num4),
            new InitBoxData(new Vector3(-0.5600001f,3.43f,10.28467f),Vector3.zero,BoxType.num4),
            new InitBoxData(new Vector3(-0.53f,3.43f,8.097666f),Vector3.zero,BoxType.num4),
            new InitBoxData(new Vector3(1.51f,3.43f,8.107f),Vector3.zero,BoxType.num4)
        };


        /// <summary>
        /// Eight boxes in two layers: four at y 1.196 and four near y 2.2, using the same x and z
        /// spots.
        /// </summary>
        public static InitBoxData[] InitBoxList3 = new InitBoxData[]
        {
            new InitBoxData(new Vector3(1.63f,1.196f,9.06f),Vector3.zero,BoxType.num2),
            new InitBoxData(new Vector3(0.57f,1.196f,10.05767f),Vector3.zero,BoxType.num4),
            new InitBoxData(new Vector3(-1.524f,1.196f,9.039f),Vector3.zero,BoxType.num4),
            new InitBoxData(new Vector3(-0.49f,1.196f,10.07f),Vector3.zero,BoxType.num2),
            new InitBoxData(new Vector3(-1.53f,2.186f,9.13f),Vector3.zero,BoxType.num2),
            new InitBoxData(new Vector3(1.621f,2.186f,9.1f),Vector3.zero,BoxType.num4),
            new InitBoxData(new Vector3(-0.49f,2.21f,10.07f),Vector3.zero,BoxType.num4),
            new InitBoxData(new Vector3(0.57f,2.212f,10.05767f),Vector3.zero,BoxType.num2)
        };


        /// <summary>
        /// Twelve boxes at about the same height, and unlike the other layouts each carries a
        /// non-zero Y component in its rotation.
        /// </summary>
        public static InitBoxData[] InitBoxList4 = new InitBoxData[]
        {
            new InitBoxData(new Vector3(1.46f,4.12f,7.93f),new Vector3(0, 35.395f, 0),BoxType.num8),
            new InitBoxData(new Vector3(1.36f,4.12f,9.93f),new Vector3(0, 39.22f, 0),BoxType.num64),
            new InitBoxData(new Vector3(-1.5f,4.12f,10.19f),new Vector3(0, 28.833f, 0),BoxType.num32),
            new InitBoxData(new Vector3(-0.04f,4.12f,9.31f),new Vector3(0, 4.12f, 0),BoxType.num16),
            new InitBoxData(new Vector3(-1.51f,4.16f,8.54f),new Vector3(0, 16.43f, 0),BoxType.num128),
            new InitBoxData(new Vector3(-0.04f,4.16f,6.14f),new Vector3(0, 35.395f, 0),BoxType.num4),
            new InitBoxData(new Vector3(-1.49f,4.16f,6.88f),new Vector3(0, 25.227f, 0),BoxType.num128),
            new InitBoxData(new Vector3(-0.1f,4.16f,7.77f),new Vector3(0, 35.395f, 0),BoxType.num256),
            new InitBoxData(new Vector3(-1.58f,4.16f,5.25f),new Vector3(0, -5.16f, 0),BoxType.num8),
            new InitBoxData(new Vector3(-1.54f,4.16f,3.65f),new Vector3(0, 6.055f, 0),BoxType.num2),
            new InitBoxData(new Vector3(-0.13f,4.16f,4.51f),new Vector3(0, 33.4f, 0),BoxType.num8),
            new InitBoxData(new Vector3(1.37f,4.126f,6.12f),new Vector3(0, 35.395f, 0),BoxType.num256)
        };
    }
}
