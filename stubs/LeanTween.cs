// Stand-in for the LeanTween tweening library: a move lands on its target at once.
using UnityEngine;

public enum LeanTweenType { easeInOutBack }

public class LTDescr
{
    public LTDescr setEase(LeanTweenType ease) => this;
}

public static class LeanTween
{
    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
    {
        rectTrans.anchoredPosition = new Vector2(to.x, to.y);
        return new LTDescr();
    }
}
