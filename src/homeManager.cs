using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The home screen: Learn (0), Color (1) and My Works (2) open the selection screen in that mode.
/// </summary>
public class homeManager : MonoBehaviour
{
    public void onInterestClick(int interest)
    {
        GlobalValues.user_selection_interest = interest;
        SceneManager.LoadSceneAsync("Selection");
    }
}
