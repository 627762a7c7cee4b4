/*
 * Drives the merge tutorial step, which runs only when GameDataManager.HandGuideLevel is 2. Show
 * turns on the mask and the step text, gives each touch object a CustomDepth of order 301 if it
 * lacks one, and plays the hand animation. While the step is shown, Update keeps the first child
 * of the first two icon slots at order 302, above the touch objects. Hide undoes these changes and
 * sets the guide level to 3, so Show does nothing on later calls.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//合成引导
public class CombineGuideLogic : MonoBehaviour
{
    public GameObject ImageMask;
    public GameObject[] Touchs;
    public GameObject[] Icons;
    public GameObject Step3;
    public TextMeshProUGUI Step3Tips;
    
    public Animator HandAnim;
    
    private bool _show;
    
    public void Show()
    {
        if(GameDataManager.HandGuideLevel == 2)
        {
            _show = true;
            Step3Tips.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage((int) LanguageEnum.GuideStep3);
            ImageMask.SetActive(true);
            
            Step3.SetActive(true);
            foreach (var touch in Touchs)
            {
                // Touch objects that already have a CustomDepth keep their current order; only
                // newly added components get 301.
                var depth = touch.GetComponent<CustomDepth>();
                if(depth == null)
                {
                    depth = touch.AddComponent<CustomDepth>();
                    depth.order = 301;
                }
            }
            HandAnim.Play("newbie3");
        }
    }
    
    void Update()
    {
        // Icon children can appear after Show, so this check repeats every frame; it reads only
        // the first two entries of Icons and waits until both have a child.
        if(_show 
        && Icons[0].transform.childCount > 0
        && Icons[1].transform.childCount > 0 )
        {
            Icons[0].transform.GetChild(0).GetComponent<CustomDepth>().order = 302;
            Icons[1].transform.GetChild(0).GetComponent<CustomDepth>().order = 302;

            if (Icons[0].transform.GetChild(0).GetComponent<Canvas>() != null)
            {
                Icons[0].transform.GetChild(0).GetComponent<Canvas>().sortingOrder = 302;
            }
            
            if (Icons[1].transform.GetChild(0).GetComponent<Canvas>() != null)
            {
                Icons[1].transform.GetChild(0).GetComponent<Canvas>().sortingOrder = 302;
            }
        }
    }
    
    public void Hide()
    {
        _show = false;
        ImageMask.SetActive(false);

        Step3.SetActive(false);

        foreach (var touch in Touchs)
        {
             var depth = touch.GetComponent<CustomDepth>();
             // Canvas and GraphicRaycaster are destroyed only on touches that still have a
             // CustomDepth, so touches without one are left as they are.
             if(depth != null)
             {
                 Destroy(depth);
                 Destroy(touch.GetComponent<GraphicRaycaster>());
                 Destroy(touch.GetComponent<Canvas>());
             }
        }

        for (var i = 0; i < 2; i++)
        {
            if (Icons[i].transform.childCount == 0)
            {
                continue;
            }
            // Icon children drop back to order 100, below the 301 and 302 used during the step.
            Icons[i].transform.GetChild(0).GetComponent<CustomDepth>().order = 100;
            if (Icons[i].transform.GetChild(0).GetComponent<Canvas>() != null)
            {
                Icons[i].transform.GetChild(0).GetComponent<Canvas>().sortingOrder = 100;
            }
        }

        GameDataManager.HandGuideLevel = 3;
    }
}
