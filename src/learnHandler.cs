using UnityEngine;

/// <summary>
/// Shows the sketch guide one step at a time; gb holds a child for each step.
/// </summary>
public class learnHandler : MonoBehaviour
{
    public GameObject gb;
    public int currentChild;

    void Start()
    {
        currentChild = GlobalValues.isContinue ? GlobalValues.getItem("sketchStep" + GlobalValues.user_selected_image) : 0;
        showStep();
    }

    public void skipCurrentStep()
    {
        currentChild++;
        if (currentChild >= gb.transform.childCount)
            GlobalValues.setItem("sketchComplete" + GlobalValues.user_selected_image, 1);
        showStep();
    }

    public void saveStepProgress()
    {
        GlobalValues.setItem("sketchStep" + GlobalValues.user_selected_image, currentChild);
    }

    void showStep()
    {
        for (int i = 0; i < gb.transform.childCount; i++)
            gb.transform.GetChild(i).gameObject.SetActive(i == currentChild);
    }
}
