/*
 * Shows zero to three stars: all three images are reset to noStar, then the first countStar images
 * get star, so 5 shows three and -1 shows none.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionMapStar : MonoBehaviour 
{
    public Image[] stars = new Image[3];

    public Sprite star;
	public Sprite noStar;
	
	public void SetStar(int countStar = 0)
	{
        stars[0].sprite = noStar;
       stars[1].sprite = noStar;
       stars[2].sprite = noStar;

        if (countStar >= 1)
		{
		    stars[0].sprite = star;
        }

		if (countStar >= 2)
		{
            stars[1].sprite = star;
		}

		if (countStar >= 3)
		{
            stars[2].sprite = star;
		}
	}
}
