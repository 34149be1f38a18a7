/*
 * Shows the item being unlocked, using its name and texture from InAppPurchases. The image is
 * scaled so its longer side is at most 290 while keeping its aspect ratio; for example, a 400×200
 * texture becomes 290 wide. After 5 s the popup fades, and 1 s later it is popped from navigation.
 */
using UnityEngine;

public class CongratzPopup : BasePanel {
    public UITexture imageHolder;
    public UILabel imageName;
    void Start()
    {
        Debug.Log("hi");
        imageName.text = Singleton<InAppPurchases>.Instance.itemToUnlockText;
        imageHolder.mainTexture = Singleton<InAppPurchases>.Instance.itemToUnlockTexture;
        imageHolder.MakePixelPerfect();
        if (Singleton<InAppPurchases>.Instance.itemToUnlockTexture.height > Singleton<InAppPurchases>.Instance.itemToUnlockTexture.width)
        {
            if (Singleton<InAppPurchases>.Instance.itemToUnlockTexture.height > 290)
            {
                imageHolder.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;

                imageHolder.height = 290;
            }


        }
        else
        {
            if (Singleton<InAppPurchases>.Instance.itemToUnlockTexture.width > 290 )
            {

                imageHolder.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;

                imageHolder.width = 290;
            }
        }
        Invoke("HidePopup", 5);
    }

    private void HidePopup()
    {
        gameObject.GetComponent<TweenAlpha>().PlayForward();
        Invoke("PopPanel", 1);
    }
    private void PopPanel()
    {
         GameNavigationController.Instance.PopMenu();
    }
}
