/*
 * Handles a click on one colour choice. With no hearts left it opens the purchase screen instead.
 * Otherwise it reports a right or wrong answer to GameController and hides the swatch.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorAnswer : MonoBehaviour
{

    public bool isCorrect;
    public int indexImage;
    public Image image;
    public Button button;

    public void OnClick()
    {
        if (GameController.Instance.Heart <= 0)
        {
            GameController.Instance.ShowIAP();
            return;
        }

        if (isCorrect)
        {
            GameController.Instance.AnswerCorrect(indexImage);
            image.enabled = false;
        }
        else
        {
            GameController.Instance.AnswerIncorrect();
            image.enabled = false;
        }



    }
}
