/*
 * Loads a fixed scene asynchronously and fills a circular image with its progress. Activation is
 * held until loading reaches 0.9 and is then allowed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class carregaCenaAsync : MonoBehaviour
{
    public Image circularSilder;
    // Use this for initialization
    void Start()
    {
        circularSilder.fillAmount = 0;
        StartCoroutine(AsynchronousLoad("cena3 cyvevia predios novos"));
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator AsynchronousLoad(string scene)
    {
        // Waits one frame so the empty fill is drawn first.
        yield return null;

        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            // While activation is held, progress stops at 0.9, so 0.45 shows as 0.5 and 0.9 as
            // full.
            float progress = Mathf.Clamp01(ao.progress / 0.9f);

            circularSilder.fillAmount = progress;

            if (ao.progress == 0.9f)
            {
                ao.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
