using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

#if UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif
#if UNITY_EDITOR
using UnityEditor;
using System.Xml.Serialization;
#endif

/// <summary>
/// An enumeration to indicate the orientation of UniWebView.
/// </summary>
public enum UniWebViewOrientation {
    /// <summary>
    /// Portrait orientation.
    /// </summary>
    Portrait = 0,

    /// <summary>
    /// Landscape orientation.
    /// </summary>
    LandScape = 1,
}

/// <summary>
/// An enumeration to indicate the transition animation when showing a web view.
/// </summary>
public enum UniWebViewTransitionEdge {
    /// <summary>
    /// Without any animation when showing the web view.
    /// </summary>
    None = 0,

    /// <summary>
    /// To transit from the top of the screen.
    /// </summary>
    Top = 1,

    /// <summary>
    /// To transit from the left of the screen.
    /// </summary>
    Left = 2,

    /// <summary>
    /// To transit from the bottom of the screen.
    /// </summary>
    Bottom = 3,

    /// <summary>
    /// To transit from the right of the screen.
    /// </summary>
    Right = 4,
}
