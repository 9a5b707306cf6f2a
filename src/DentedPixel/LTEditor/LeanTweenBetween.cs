using UnityEngine;
using UnityEngine.Events;
#if UNITY_5_3 || UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif

namespace DentedPixel.LTEditor
{
    public enum LeanTweenBetween
    {
        FromTo,
        To
    }
}
