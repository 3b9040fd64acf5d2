/*
 * Rebuilds the row of question frames. Earlier frames are destroyed and the list is emptied. Then
 * count new frames are instantiated from the prefab under this object at unit scale, and their
 * ColorQuestion components are collected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ColorQuestionGroup : MonoBehaviour
{
    public List<ColorQuestion> colorQuestionList;
    public GameObject prefabQuestionFrame;

    public void CreateQuestion(int count)
    {
        Reset();

        for (int i = 0; i < count; i++)
        {
            var questionFrame = Instantiate(prefabQuestionFrame);
            questionFrame.transform.SetParent(gameObject.transform);
            questionFrame.transform.localScale = Vector2.one;
            colorQuestionList.Add(questionFrame.GetComponent<ColorQuestion>());
        }

    }

    void Reset()
    {
        colorQuestionList.ForEach(i => {
            Destroy(i.transform.gameObject);
        }
        );
        colorQuestionList.Clear();
    }


}
