/*
 * Keeps the player's gold in a static field clamped at zero, and saves or loads it through
 * PlayerPrefs.
 */
using UnityEngine;

public class PlayerData {
    private static int _playerGold;
    public static int playerGold {
        get {
            return _playerGold;
        }
        set {
            // Negative results clamp to 0: 30 gold minus 50 stores 0.
            if (value < 0) {
                _playerGold = 0;
            }
            else {
                _playerGold = value;
            }
        }
    }

    public static void Save() {
        PlayerPrefs.SetInt("PlayerGold", _playerGold);
    }

    public static void Load() {
        // Reads 0 when no gold was ever saved.
        _playerGold = PlayerPrefs.GetInt("PlayerGold");
    }
}
