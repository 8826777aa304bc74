/*
 * Keeps a single music player alive across scenes. The first instance picks a clip from the active
 * scene name and plays it; any later instance destroys its own object.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// This holds whichever instance ran Awake first.
    /// </summary>
    private static volatile SoundManager instance;
    private AudioSource source;
    public AudioClip menu_bg;
    public AudioClip second_menu_clip;
    public AudioClip game_bg;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;

            source = GetComponent<AudioSource>();

            // The Menu scene plays menu_bg, and every other scene gets game_bg.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Menu")
            {
                source.clip = menu_bg;
                source.Play();
            }

            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Menu")
            {
                source.clip = game_bg;
            }

            source.Play();
        }
        else
            Destroy(this.gameObject);

        DontDestroyOnLoad(this.gameObject);
    }
}
