/*
 * Holds a question's true button, its false buttons and a boolean answer that SetAnswer
 * overwrites.
 */
using UnityEngine.UI;
using UnityEngine;

public class AnswerHandler : MonoBehaviour
{
    public bool answer;
    public Button t_Button;
    public Button[] f_Button;

    public void SetAnswer(bool value)
    {
        answer = value;
    }
}
