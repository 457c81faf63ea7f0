/*
 * A how-to-play window that opens and closes through scale and alpha tweens, as the result window
 * does; NextExplain switches the texture it shows.
 */
using UnityEngine;

public class GHowToPlay : MonoBehaviour {

    public TweenScale scaleComp;
    public TweenAlpha alphaComp;
    public bool isShowToggle;

    public Texture[] bgTexture;
    private int bgIndex = 0;

    public UITexture explainTexture;

    void InitWindow()
    {
        if (!isShowToggle)
        {
            // TweenScale 컴포넌트를 할당하지 않았다면 할당
            if (scaleComp == null)
            {
                scaleComp = gameObject.GetComponent<TweenScale>();
            }

            // TweenAlpha 컴포넌트를 할당하지 않았다면 할당
            if (alphaComp == null)
            {
                alphaComp = gameObject.GetComponent<TweenAlpha>();
            }

            // Window를 비활성화하기 위해 사용되는 메소드는 기본적으로 SetActive를 사용하지 않고, alpha, scale의 조절을 통해 비활성화합니다.
            if (alphaComp)
            {
                alphaComp.ResetToBeginning();
            }
            if (scaleComp)
            {
                scaleComp.value = Vector3.zero;
            }
        }
    }

    public void ShowWindow()
    {
        InitWindow();

        if (isShowToggle == false)
        {
            if (scaleComp)
            {
                scaleComp.PlayForward();
            }
            if (alphaComp)
            {
                alphaComp.PlayForward();
            }
            isShowToggle = true;
        }
    }

    public void CloseWindow()
    {
        // 현재 Window가 비활성화되어있는 상태가 아니라면 비활성화 시켜줍니다.
        if (isShowToggle)
        {
            if (scaleComp)
            {
                scaleComp.PlayReverse();
            }
            if (alphaComp)
            {
                alphaComp.PlayReverse();
            }
            isShowToggle = false;
        }
    }

    public void NextExplain()
    {
        // Cycles between indices 0 and 1: from 1 the index becomes -1 and then 0. Since bgIndex
        // starts at 0, the first call shows bgTexture[1], and only the first two textures are
        // used.
        if (bgIndex >= 1) { bgIndex = -1; }
        bgIndex++;
        explainTexture.mainTexture = bgTexture[bgIndex];
    }
}
