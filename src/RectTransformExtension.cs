using UnityEngine;

public static class RectTransformExtension
{
    /// <summary>
    /// Lays this rectangle over the source one: same anchored position and size.
    /// </summary>
    public static void CopyPosition(this RectTransform rectTransform, RectTransform source)
    {
        rectTransform.anchoredPosition = source.anchoredPosition;
        rectTransform.sizeDelta = source.sizeDelta;
    }
}
