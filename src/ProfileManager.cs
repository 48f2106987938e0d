/*
 * Keeps one lazily created instance that seeds Unity PlayerPrefs with a default save profile. The
 * profile covers currency, best single-run records, lifetime totals, per-role stats and unlock
 * flags, item counts, item-use counters and settings. Init writes the defaults only when the
 * INIT_PROFILE marker is missing, so saved progress survives later launches. DeleteProfile wipes
 * everything and writes the defaults again, and both set the marker before calling createProfile.
 */
using UnityEngine;

public class ProfileManager
{
    /// <summary>
    /// Private, so the only instance comes from GetSingleton.
    /// </summary>
    private ProfileManager()
    { 
    }
    private static ProfileManager m_pInstance = null;
    public static ProfileManager GetSingleton()
    {
        // The instance is created on the first call, and every later call returns that same
        // object.
        if (m_pInstance == null)
        {
            m_pInstance = new ProfileManager();
        }
        return m_pInstance;
    }
    public void Init()
    {
        // HasKey only checks that the marker exists, not what it holds, so any stored value skips
        // the defaults.
        if (PlayerPrefs.HasKey("INIT_PROFILE") == false)
        {
            PlayerPrefs.SetInt("INIT_PROFILE", Common.ProfileTrue);
            createProfile();
        }
    }

    /// <summary>
    /// Clears every PlayerPrefs key, not only the ones written here, then writes the defaults
    /// and INIT_PROFILE again, so the next Init keeps them.
    /// </summary>
    public void DeleteProfile()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("INIT_PROFILE", Common.ProfileTrue);
        createProfile();
    }

    private void createProfile()
    {
        // A warning is logged each time the defaults are written, which makes an unexpected reset
        // show up in the console.
        Debug.LogWarning("CreateProfile   ");

        // Currency and best-of-run records all start at ProfileZero.
        PlayerPrefs.SetInt("TOTAL_MONEY",                  Common.ProfileZero);
        PlayerPrefs.SetInt("SINGLE_HIGHSCORE",             Common.ProfileZero);
        PlayerPrefs.SetInt("SINGLE_LONGEST_RUN",           Common.ProfileZero);
        PlayerPrefs.SetInt("SINGLE_MOST_COINS",            Common.ProfileZero);
        PlayerPrefs.SetInt("SINGLE_GHOST_KILL",            Common.ProfileZero);

        // Lifetime totals are kept apart from the single-run records above and also start at
        // ProfileZero.
        PlayerPrefs.SetInt("TOTAL_GAMES",                  Common.ProfileZero);
        PlayerPrefs.SetInt("TOTAL_DISTANCE",               Common.ProfileZero);
        PlayerPrefs.SetInt("TOTAL_COINS",                  Common.ProfileZero);
        PlayerPrefs.SetInt("TOTAL_GHOST_KILL",             Common.ProfileZero);

        // Each of the four roles has its own HP, ATTACK and SOUL keys, all starting at ProfileOne,
        // and the number in the key name ties them to the ROLE1 to ROLE4 flags below.
        PlayerPrefs.SetInt("ROLE1_HP",                     Common.ProfileOne);
        PlayerPrefs.SetInt("ROLE1_ATTACK",                 Common.ProfileOne);
        PlayerPrefs.SetInt("ROLE1_SOUL",                   Common.ProfileOne);

        PlayerPrefs.SetInt("ROLE2_HP",                     Common.ProfileOne);
        PlayerPrefs.SetInt("ROLE2_ATTACK",                 Common.ProfileOne);
        PlayerPrefs.SetInt("ROLE2_SOUL",                   Common.ProfileOne);

        PlayerPrefs.SetInt("ROLE3_HP",                     Common.ProfileOne);
        PlayerPrefs.SetInt("ROLE3_ATTACK",                 Common.ProfileOne);
        PlayerPrefs.SetInt("ROLE3_SOUL",                   Common.ProfileOne);

        PlayerPrefs.SetInt("ROLE4_HP",                     Common.ProfileOne);
        PlayerPrefs.SetInt("ROLE4_ATTACK",                 Common.ProfileOne);
        PlayerPrefs.SetInt("ROLE4_SOUL",                   Common.ProfileOne);

        PlayerPrefs.SetInt("ITEM_Magnet",                  Common.ProfileZero);
        PlayerPrefs.SetInt("ITEM_Dash",                    Common.ProfileZero);
        PlayerPrefs.SetInt("ITEM_MultiCoin",               Common.ProfileZero);
        PlayerPrefs.SetInt("ITEM_TreasureBox",             Common.ProfileZero);
        // The slot machine starts at ProfileOne, unlike the other items.
        PlayerPrefs.SetInt("ITEM_SlotMachine",             Common.ProfileOne);

        // Only the first role starts as ProfileTrue; the other three start as ProfileFalse.
        PlayerPrefs.SetInt("ROLE1",                        Common.ProfileTrue);
        PlayerPrefs.SetInt("ROLE2",                        Common.ProfileFalse);
        PlayerPrefs.SetInt("ROLE3",                        Common.ProfileFalse);
        PlayerPrefs.SetInt("ROLE4",                        Common.ProfileFalse);
        PlayerPrefs.SetInt("ACTIVE_ROLE",                  Common.ProfileZero);

        PlayerPrefs.SetInt("ITEM_USE_DOUBLE_COINS",        Common.ProfileZero);
        PlayerPrefs.SetInt("ITEM_USE_DOUBLE_SOUL",         Common.ProfileZero);
        PlayerPrefs.SetInt("ITEM_USE_BOOST_AHEAD",         Common.ProfileZero);

        // This key is stored with SetFloat, so it must be read back with GetFloat and not GetInt.
        PlayerPrefs.SetFloat("SETTING_SENSITIVITY",        0.5f);
        PlayerPrefs.SetInt("SETTING_MUSIC",                Common.ProfileTrue);
        PlayerPrefs.SetInt("SETTING_SOUND",                Common.ProfileTrue);
        PlayerPrefs.SetInt("SETTING_TUTORIAL",             Common.ProfileTrue);

        PlayerPrefs.SetInt("UniquePlayUser",               Common.ProfileZero);
        PlayerPrefs.SetInt("UniqueIAPUser",                Common.ProfileZero);
    }    
}
