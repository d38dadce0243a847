/*
 * Shows how many advertisement movies can still be played and disables the movie button once the
 * played count reaches the maximum. It refreshes on enable and whenever CountUpdate is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoviePanel : MonoBehaviour {

    [SerializeField]
    private Text NowCountText;

    [SerializeField]
    private Button MovieButton;


    // Use this for initialization
    void OnEnable () {
        CountUpdate();
    }


    public void CountUpdate()
    {
        int maxCount = AdvertisementMovieManager.instance.maxCanPlayMovie;
        int countNow = AdvertisementMovieManager.instance.countPlayMovie;

        // With max 5 and 3 played, this shows 2 and the button stays enabled; at 5 played it shows
        // 0 and the button is disabled.
        NowCountText.text = (maxCount - countNow).ToString();


        if (countNow >= maxCount)
            this.MovieButton.interactable = false;
        else
            this.MovieButton.interactable = true;
    }
}
