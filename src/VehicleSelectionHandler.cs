/*
 * Cycles the Model's main texture through textures with the left and right buttons, wrapping at
 * both ends, and handles the back, next and watch-video buttons by changing scene or logging. Each
 * handler plays a click sound. CurrentTextureIndex records the texture on show, and both cycle
 * methods keep it inside the array's bounds.
 */
using UnityEngine;

public class VehicleSelectionHandler : MonoBehaviour
{
    public GameObject Model;

    public Texture[] textures;

    public int CurrentTextureIndex;

    // Use this for initialization
    void Start()
    {

    }

    public void OnLeftClick()
    {
        if (CurrentTextureIndex > 0)
        {
            // The pre-decrement moves the index before it is read, so index 2 shows texture 1.
            Model.GetComponent<Renderer>().material.mainTexture = textures[--CurrentTextureIndex];
        }

        else
        {
            // Wraps from the first texture to the last: with 4 textures, index 0 becomes 4 and the
            // pre-decrement then shows texture 3.
            CurrentTextureIndex = textures.Length;
            Model.GetComponent<Renderer>().material.mainTexture = textures[--CurrentTextureIndex];

        }

        SoundManager.Instance.PlayEffect(AudioClipsSource.Instance._ButtonPressed);
    }

    public void OnLeftRight()
    {
        // Steps forward until the last texture, then wraps to index 0; with 4 textures, index 3
        // goes back to 0.
        if (CurrentTextureIndex < textures.Length - 1)
        {
             Model.GetComponent<Renderer>().material.mainTexture = textures[++CurrentTextureIndex];
        }

        else
        {
            CurrentTextureIndex = 0;
            Model.GetComponent<Renderer>().material.mainTexture = textures[CurrentTextureIndex];

        }
        SoundManager.Instance.PlayEffect(AudioClipsSource.Instance._ButtonPressed);
    }

    public void OnWatchVideoClick()
    {
        Debug.Log("watch video Clicked");
        SoundManager.Instance.PlayEffect(AudioClipsSource.Instance._ButtonPressed);

    }

    public void OnBackClick() {
        GameManager.Instance.ChangeScene("LevelSelection");
        SoundManager.Instance.PlayEffect(AudioClipsSource.Instance._ButtonPressed);
    }

    public void OnNextClick() {
        GameManager.Instance.ChangeScene("Loading");
        SoundManager.Instance.PlayEffect(AudioClipsSource.Instance._ButtonPressed);
    }
}
