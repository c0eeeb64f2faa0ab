/*
 * Types a randomly chosen line into a UI Text one character every 0.1 s. It then waits 5 to 9 s
 * and starts again with a new line, until the object is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using SmartLocalization;

public class TextRandom : MonoBehaviour {

    public List<string> Text;
    public Text meshText;
    public Color[] ColorChange;

    private string textCreate = string.Empty;
    private int maxLengt = 15;
	// Use this for initialization
	void Start () {
        StartCoroutine(RandomText(GetRandomText()));
    }
	
  	string GetRandomText()
    {
        // The 14 extra slots map to localized fun facts. With 5 list entries, r = 7 gives key
        // CATS_FUN_FACT_3, while r below 5 picks from the list.
        int r = Random.Range(0, Text.Count + 14);
        if(r < Text.Count )
        return Text[r];
        return Singleton<GameText>.Instance.FixText(LanguageManager.Instance.GetTextValue("CATS_FUN_FACT_"+(r - Text.Count + 1)));
    }

    IEnumerator RandomText(string text)
    {
        meshText.text = string.Empty;
        textCreate = string.Empty;
        bool IsLoopColor = false;
        if (text.Length < 18)
        {
            IsLoopColor = true;
        }
        else
        {
            // Longer lines get 30 trailing spaces, which add 3 s of typing ticks before the pause.
            // Lines under 18 characters instead cycle through every color twice.
            text = string.Format("{0}{1}", text, "                              ");
        }
        WaitForSeconds wait = new WaitForSeconds(0.1f);

        meshText.color = ColorChange[Random.Range(0, ColorChange.Length)];
        for (int i = 0; i < text.Length; i++)
        {
            meshText.text = string.Format("{0}{1}", meshText.text, text[i]);
            yield return wait;
        }
        if (IsLoopColor)
        {
            for (int j = 0; j < 2; j++)
            {
                for (int i = 0; i < ColorChange.Length; i++)
                {
                    meshText.color = ColorChange[i];
                    yield return wait;
                }
            }
        }

 

        // The int overload excludes its upper bound, so the wait is 5 to 9 whole seconds. Each
        // round starts a fresh coroutine.
        yield return new WaitForSeconds(Random.Range(5, 10));
        StartCoroutine(RandomText(GetRandomText()));
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }
}
