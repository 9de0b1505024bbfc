using UnityEngine;

// Sets the play area of a level, and leaves play for the level selection on Escape.
public class GameplayScene : MonoBehaviour
{
    // the background's art, and the bow at the left of the screen, half way up
    public void GamePlayBg(GameObject bg, GameObject bow, int level)
    {
        bg.renderer.material.mainTexture = Resources.Load("Arts/PlayArea/backgroundBG1") as Texture;
        bow.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 10f, Screen.height / 2f, 10));
    }

    // after Update, so the level's platforms have done with GameManager for this frame
    void LateUpdate()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Clicking Sound
            AudioClip aClickSound = Resources.Load("Sounds/click2") as AudioClip;
            Camera.main.transform.audio.clip = aClickSound;
            Camera.main.transform.audio.Play();

            // destroy every gameObject of the level, as LevelManager.LoadMainMenu does
            GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
            for (int i = 0; i < allObjects.Length; i++)
            {
                if (allObjects[i].name != "Directional light" && allObjects[i].name != "Main Camera" && allObjects[i].name != "GameManager" && allObjects[i].name != "SoundManger" && allObjects[i].name != "LevelManager" && allObjects[i].name != "LifeLost")
                {
                    Destroy(allObjects[i]);
                }
            }

            gameObject.SetActive(false); // deactivate the gameManager
            LevelManager.instance.gameObject.SetActive(true); // back to the level selection
            LevelManager.instance.OnLoadlevel();
        }
    }
}
