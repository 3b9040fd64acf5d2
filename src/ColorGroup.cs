/*
 * Sets up the answer buttons for a round. Every button is first unlocked and given a random opaque
 * colour marked incorrect. Then the list is passed to NFile.Shuffle, and the first colorList.Count
 * entries receive the target colours, their index and the correct flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ColorGroup : MonoBehaviour
{

    public List<ColorAnswer> colorAnswerList;

    public void CreateColor(List<Color> colorList)
    {
        RandomColor();
        PutCorrectColor(colorList);
    }

    public void LockAllButton()
    {
        colorAnswerList.ForEach(i =>
            i.button.interactable = false
        );
    }

    void UnlockAllButton()
    {
        colorAnswerList.ForEach(i =>
            i.button.interactable = true
        );
    }

    void RandomColor()
    {
        UnlockAllButton();

        for (int i = 0; i < colorAnswerList.Count; i++)
        {
            Color changeColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1);
            changeColor = CheckNearColorAndSetNewColor(changeColor);

            colorAnswerList[i].image.enabled = true;
            colorAnswerList[i].image.color = changeColor;
            colorAnswerList[i].isCorrect = false;
        }

    }

    void PutCorrectColor(List<Color> colorList)
    {
        // colorList must not be longer than colorAnswerList, or the indexer throws. For example, 3
        // targets over 6 buttons leave 3 random decoys.
        NFile.Shuffle(colorAnswerList);
        for (int i = 0; i < colorList.Count; i++)
        {
            colorAnswerList[i].image.color = colorList[i];
            colorAnswerList[i].indexImage = i;
            colorAnswerList[i].isCorrect = true;
        }
    }

    Color CheckNearColorAndSetNewColor(Color color)
    {
        

        return color;
    }


}
