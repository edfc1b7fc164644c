/*
 * Holds every game audio source in one object that survives scene loads. On each physics step it
 * sets each source's mute flag from the stored settings and the loaded scene, where 0 from
 * GetSound or GetMusic means on. The menu scene mutes the game music and the two gameplay scenes
 * mute the menu music. Other scenes leave the flags unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundController : MonoBehaviour
{
    public static SoundController instance;
    public AudioSource menu,game,buttonClick,netJump,diamond,ballThrow,die;

    private void Awake()
    {
        MakeSingleTone();
    }

    void MakeSingleTone()
    {
        // A copy arriving with a later scene load destroys itself, so the first instance's sources
        // keep playing across scenes.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    private void FixedUpdate()
    {
        // Polling on each step picks up changes made by the menu toggles without any call from
        // MenuController.
        if (Application.loadedLevelName == "Menu")
        {
            game.mute = true;
            if (GameController.instance.GetSound() == 0)
            {
                buttonClick.mute = false;
            }
            else
            {
                buttonClick.mute = true;
            }
            if (GameController.instance.GetMusic() == 0)
            {
                menu.mute = false;
            }
            else
            {
                menu.mute = true;
            }
        }
        else if(Application.loadedLevelName == "GamePlay" || Application.loadedLevelName == "TimerGamePlay")
        {
            menu.mute = true;
            if (GameController.instance.GetSound() == 0)
            {
                buttonClick.mute = false;
                netJump.mute = false;
                diamond.mute = false;
                ballThrow.mute = false;
                die.mute = false;
            }
            else
            {
                buttonClick.mute = true;
                netJump.mute = true;
                diamond.mute = true;
                ballThrow.mute = true;
                die.mute = true;
            }
            if (GameController.instance.GetMusic() == 0)
            {
                game.mute = false;
            }
            else
            {
                game.mute = true;
            }
        }
    }
}
