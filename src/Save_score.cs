/*
 * Keeps game progress in one object that survives scene loads, storing the unlocked level count
 * and the star total in PlayerPrefs. On start, a stored lvl_num of 0 (also the value when the key
 * is absent) means no save, so defaults are written; otherwise the stored values are read back.
 * save_progress raises the unlock only when the level just played is the highest one unlocked.
 */
using UnityEngine;

public class Save_score : MonoBehaviour
{
    public bool drifting;
    public int Letter;
    public int current_letter;
    public bool jump_next;
    public bool hit_now;
    public bool explode;
    public bool level_comp;
    public bool level_failed;
    public bool mute;
    public int lvl_num = 1;
    public bool people_on;
    public int gem1;
    public int gem2;
    public int gem3;
    public int gem4;
    public int selected_car = 1;
    public int current_lvl = 1;

    public string game_mode = "high";

    public bool skip_menu;
    public int current_score;
    public int lvl1_score;
    public int lvl2_score;
    public int lvl3_score;
    public int lvl4_score;
    public int lvl5_score;
    public int lvl6_score;
    public int lvl7_score;
    public int lvl8_score;
    public int lvl9_score;
    public int lvl10_score;
    public int lvl11_score;
    public int lvl12_score;
    public int lvl13_score;
    public int lvl14_score;
    public int lvl15_score;
    public int lvl16_score;
    public int lvl17_score;
    public int lvl18_score;
    public int lvl19_score;
    public int lvl20_score;
    public int stars;

    public int lang_setup = 1;

    void Awake()
    {
        // Without this, loading a new scene would destroy the object and reset every field.
        DontDestroyOnLoad(transform.gameObject);
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("lvl_num") == 0)
        {
            Debug.Log("Creating Save");
            // This writes the defaults only to PlayerPrefs; the fields keep their initial values,
            // lvl_num 1 and stars 0, which match.
            assign_vars();
        }
        else
        {
            load_game();
            Debug.Log("Save Exist");
        }
    }

    void Update()
    {

    }

    public void save_progress()
    {
        level_comp = true;

        // For example, with lvl_num 3, finishing level 3 unlocks level 4, while replaying level 2
        // leaves lvl_num at 3.
        if (current_lvl == lvl_num)
            lvl_num += 1;

        PlayerPrefs.SetInt("stars", stars);
        PlayerPrefs.SetInt("lvl_num", lvl_num);
    }

    public void load_game()
    {
        lvl_num = PlayerPrefs.GetInt("lvl_num");
        stars = PlayerPrefs.GetInt("stars");
    }

    public void assign_vars()
    {
        PlayerPrefs.SetInt("lvl_num", 1);
        PlayerPrefs.SetInt("stars", 0);
    }

    public void more_games_fun()
    {
        try
        {
            Application.OpenURL("market://search?q=pub:JalbeRex");
        }
        catch
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=JalbeRex");
        }
    }

    public void sound_fun()
    {
        // The flag and the attached audio source's mute are flipped together so they stay in step.
        if (mute == false)
        {
            mute = true;
            audio.mute = true;
        }
        else
        {
            mute = false;
            audio.mute = false;
        }
    }
}
