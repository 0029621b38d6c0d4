/*
 * Button handler that moves LevelDetail's save flow from 1 (button shown) to 2 (write requested)
 * and does nothing in any other state.
 */
using UnityEngine;

public class SaveImage : MonoBehaviour 
{
    void SaveImg()
    {
        if (LevelDetail.saveState == 1)
        {
            LevelDetail.saveState = 2;
        }
    }
}
