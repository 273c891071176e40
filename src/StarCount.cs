/*
 * Adds up to three star objects under a level button to show the Challenge medal earned for the
 * level whose number is read from the child TextMesh. The first check is called directly from
 * outside. After that, each re-enable checks again so stars earned since then appear. starCount
 * counts the stars already created, so repeated checks only add the missing ones.
 */
using UnityEngine;

public class StarCount : MonoBehaviour
{
    public GameObject star;
    int starCount = 0;
    int levelNumber = 0;
    /// <summary>
    /// Stays true until a check runs to its end, so OnEnable does nothing before the first direct
    /// call.
    /// </summary>
    bool firstEnable = true;

    public void OnEnable()
    {
        if(!firstEnable)
        {
            CheckStarCount();
        }
    }

    public void CheckStarCount()
    {
        // int.Parse throws if the child text is not a whole number.
        levelNumber = int.Parse(GetComponentInChildren<TextMesh>().text);
        // A level number of zero or below returns here without clearing firstEnable, so OnEnable
        // never rechecks that button.
        if(levelNumber <= 0 || starCount >= 3)
            return;
        // Medal values are None 0, Bronze 1, Silver 2 and Gold 3. For example, Silver with no
        // stars adds the first two stars, and a later Gold adds only the third.
        int medal = (int) Levels.instance.GetLevel(GameMode.Challenge, levelNumber).medalEarned;
        if (medal >= 1 && starCount < 1)
        {
            GameObject starHolder = Instantiate(star) as GameObject;
            starHolder.transform.parent = transform;
            starHolder.transform.localPosition = new Vector3(1.35f, 1.2f, 0);
            starHolder.transform.localRotation = Quaternion.Euler(90, 0, 0);
            starHolder.transform.localScale = new Vector3(0.5f,0.5f,0.5f);

            starCount++;
        }
        if (medal >= 2 && starCount < 2)
        {
            GameObject starHolder = Instantiate(star) as GameObject;
            starHolder.transform.parent = transform;
            starHolder.transform.localPosition = new Vector3(0, 1.6f, 0);
            starHolder.transform.localRotation = Quaternion.Euler(90, 0, 0);
            starHolder.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

            starCount++;
        }
        if (medal >= 3 && starCount < 3)
        {
            GameObject starHolder = Instantiate(star) as GameObject;
            starHolder.transform.parent = transform;
            starHolder.transform.localPosition = new Vector3(-1.35f, 1.2f, 0);
            starHolder.transform.localRotation = Quaternion.Euler(90, 0, 0);
            starHolder.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

            starCount++;
        }
        firstEnable = false;
    }
}
