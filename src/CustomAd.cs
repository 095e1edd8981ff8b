/*
 * Shows a promotional panel whose image and download buttons both open a stored link, while the
 * close button or the Escape key destroys the panel's whole GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomAd : MonoBehaviour
{
    public Button gameImage;

    
    public Button downloadButton;

    public Button closeButton;


    private string gameLink;



    private void Start()
    {
        downloadButton.onClick.AddListener(() => OnClick());
        closeButton.onClick.AddListener(() => OnClose());

        gameImage.onClick.AddListener(() => OnClick());
    }

    /// <summary>
    /// Call this before any click, since OnClick opens whatever gameLink holds; overrideSprite
    /// shows the new image without replacing the Image's own sprite.
    /// </summary>
    public void SetCustomAd(string _gameLink, Sprite _gameImage)
    {
        gameLink = _gameLink;
        gameImage.GetComponent<Image>().overrideSprite = _gameImage;
    }

    public void OnClick()
    {
        Application.OpenURL(gameLink); 
    }

    public void OnClose()
    {
        // This removes the whole panel, so its listeners and the Escape polling in Update stop
        // with it.
        Destroy(gameObject);
    }
    void Update()
    { 
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            OnClose();
        }
    }
    

}
