/*
 * Drives an eight-slot weapon picker that serves two panels. The panel in use is read from
 * CanvasPanelHandler's PrimaryWeapon object. Slot 0 is always open, and each slot n from 1 to 7
 * opens only when the PlayerPrefs key Level{2n}Completed equals 1. Start jumps to the highest open
 * slot, and NextButton and PreviousButton step a shared static counter with wrap-around. Each
 * WeaponNActive or SWeaponNActive method makes its slot the only visible Weapon entry, tints its
 * button green, refreshes the lock message and sets both static indices. SecondaryWeaponActive and
 * SelectButton then store the 1-based slot in PlayerPrefs; SelectButton also calls LoadLevelFunc,
 * which hides the picker and starts the selection canvas fade.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both static fields belong to the class, not to an instance, so every picker reads the same
/// counter and sees the last slot chosen unless Awake resets it.
/// </summary>
public class Button_Which_Show_Weapon_OneByOne : MonoBehaviour {

    /// <summary>
    /// Slot objects indexed 0 to 7. Every method here addresses indices 0 through 7 directly, so
    /// the array needs at least eight entries or an IndexOutOfRangeException is thrown.
    /// </summary>
    public GameObject[] Weapon;
    /// <summary>
    /// One button per slot. Its Image is tinted green for the current slot and white otherwise. The
    /// tint loops accept any length, but LoadLevelFunc indexes 0 to 7 whenever the array is
    /// non-empty.
    /// </summary>
    public GameObject[] ButtonWeaponObj;
    public GameObject[] WeaponInHand;
    public GameObject[] WeaponIk;


    public GameObject Loading, PlayerWeaponHolder;
    /// <summary>
    /// Current slot, kept in 0..7 by the wrap logic in NextButton and PreviousButton and by the
    /// slot methods that assign it directly. Because it is static it keeps its value while this
    /// object is inactive.
    /// </summary>
    public static int CounterForWeapon = 0;
    /// <summary>
    /// Every Start, Next, Previous and slot-method path leaves this equal to CounterForWeapon.
    /// Awake resets only the counter, not this.
    /// </summary>
    public static int CarSelectedIndex;
    /// <summary>
    /// Message object with a Text component. It shows an "UNLOCK AT LEVEL" string when the current
    /// slot is locked and is hidden otherwise.
    /// </summary>
    public GameObject LockText;
    /// <summary>
    /// Object that SecondaryWeaponActive makes visible when it confirms a slot.
    /// </summary>
    public GameObject SecondaryWeapon;


    /// <summary>
    /// Hides the lock message before Start picks a slot. It also resets the shared counter, so
    /// Start's fallback branch can run when no level key is set.
    /// </summary>
    void Awake() {
        LockText.gameObject.SetActive(false);

        // The reset happens only when this object is active in the hierarchy; otherwise the
        // counter keeps the value last chosen.
        if (gameObject.activeInHierarchy) {
            CounterForWeapon = 0;
        }
    }


    /// <summary>
    /// Selects the highest open slot by checking keys from Level14Completed downward and stopping
    /// at the first key equal to 1. PlayerPrefs.GetInt yields 0 for a missing key, so an unsaved
    /// key counts as locked. Example: with Level6Completed and Level2Completed both 1 and
    /// Level8Completed unset, the Level6 check wins and slot 3 is shown.
    /// </summary>
    void Start() {

        // If the primary panel is active, the Weapon methods are called; otherwise the SWeapon
        // methods are. Both sets leave the same objects and tints, so the branches differ only in
        // which method runs.
        if (CanvasPanelHandler.Instance.PrimaryWeapon.gameObject.activeInHierarchy) {
            if (PlayerPrefs.GetInt("Level14Completed") == 1) {
                // The slot index is half the level number: Level14Completed gives slot 7,
                // Level2Completed gives slot 1.
                CounterForWeapon = 7;
                CarSelectedIndex = 7;

                Weapon8Active();
                return;
            }
            if (PlayerPrefs.GetInt("Level12Completed") == 1) {
                CounterForWeapon = 6;
                CarSelectedIndex = 6;
                Weapon7Active();
                return;
            }
            if (PlayerPrefs.GetInt("Level10Completed") == 1) {
                CounterForWeapon = 5;
                CarSelectedIndex = 5;
                Weapon6Active();
                return;
            }
            if (PlayerPrefs.GetInt("Level8Completed") == 1) {
                CounterForWeapon = 4;
                CarSelectedIndex = 4;
                Weapon5Active();
                return;
            }
            if (PlayerPrefs.GetInt("Level6Completed") == 1) {
                CounterForWeapon = 3;
                CarSelectedIndex = 3;

                Weapon4Active();
                return;
            }
            if (PlayerPrefs.GetInt("Level4Completed") == 1) {
                CounterForWeapon = 2;
                CarSelectedIndex = 2;

                Weapon3Active();

                return;
            }
            if (PlayerPrefs.GetInt("Level2Completed") == 1) {
                CounterForWeapon = 1;
                CarSelectedIndex = 1;

                Weapon2Active();
                return;
            }

            // Reached only when no level key is 1. Slot 0 needs no key, but this branch runs only
            // while the counter is still 0. If the counter holds another value, no slot method is
            // called and the Weapon objects keep their current active states.
            if (CounterForWeapon == 0) {
                CarSelectedIndex = 0;

                Weapon1Active();

                return;
            }
        } else {

            // Same descending ladder as the primary branch, driving the SWeapon methods instead.
            if (PlayerPrefs.GetInt("Level14Completed") == 1) {
                CounterForWeapon = 7;
                CarSelectedIndex = 7;

                SWeapon8Active();
                return;
            }
            if (PlayerPrefs.GetInt("Level12Completed") == 1) {
                CounterForWeapon = 6;
                CarSelectedIndex = 6;
                SWeapon7Active();
                return;
            }
            if (PlayerPrefs.GetInt("Level10Completed") == 1) {
                CounterForWeapon = 5;
                CarSelectedIndex = 5;
                SWeapon6Active();
                return;
            }
            if (PlayerPrefs.GetInt("Level8Completed") == 1) {
                CounterForWeapon = 4;
                CarSelectedIndex = 4;
                SWeapon5Active();
                return;
            }
            if (PlayerPrefs.GetInt("Level6Completed") == 1) {
                CounterForWeapon = 3;
                CarSelectedIndex = 3;

                SWeapon4Active();
                return;
            }
            if (PlayerPrefs.GetInt("Level4Completed") == 1) {
                CounterForWeapon = 2;
                CarSelectedIndex = 2;

                SWeapon3Active();

                return;
            }
            if (PlayerPrefs.GetInt("Level2Completed") == 1) {
                CounterForWeapon = 1;
                CarSelectedIndex = 1;

                SWeapon2Active();
                return;
            }

            // Same fallback condition as the primary branch: it applies only while the counter is
            // 0.
            if (CounterForWeapon == 0) {
                CarSelectedIndex = 0;

                SWeapon1Active();

                return;
            }
        }
    }



    /// <summary>
    /// Confirms the current slot as the 1-based WeaponSelectedIndex (slot 0 stores 1, slot 7 stores
    /// 8), shows SecondaryWeapon and hides this object's parent. If the slot's level key is not 1,
    /// nothing is stored and the panels stay as they are. A locked slot can therefore be browsed
    /// but not confirmed, though the click sound still plays.
    /// </summary>
    public void SecondaryWeaponActive() {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();


        // Slot 0 has no unlock key, so it is always accepted.
        if (CounterForWeapon == 0) {
            PlayerPrefs.SetInt("WeaponSelectedIndex", 1);
            SecondaryWeapon.gameObject.SetActive(true);
            // Needs a parent transform. Deactivating the parent also takes this object and its
            // siblings out of view.
            transform.parent.gameObject.SetActive(false);
        } else if (CounterForWeapon == 1) {
            // Each slot n is guarded by the same key Start uses, Level{2n}Completed.
            if (PlayerPrefs.GetInt("Level2Completed") == 1) {
                PlayerPrefs.SetInt("WeaponSelectedIndex", 2);
                SecondaryWeapon.gameObject.SetActive(true);
                transform.parent.gameObject.SetActive(false);
            }
        } else if (CounterForWeapon == 2) {
            if (PlayerPrefs.GetInt("Level4Completed") == 1) {
                PlayerPrefs.SetInt("WeaponSelectedIndex", 3);
                SecondaryWeapon.gameObject.SetActive(true);
                transform.parent.gameObject.SetActive(false);
            }
        } else if (CounterForWeapon == 3) {
            if (PlayerPrefs.GetInt("Level6Completed") == 1) {
                PlayerPrefs.SetInt("WeaponSelectedIndex", 4);
                SecondaryWeapon.gameObject.SetActive(true);
                transform.parent.gameObject.SetActive(false);
            }
        } else if (CounterForWeapon == 4) {
            if (PlayerPrefs.GetInt("Level8Completed") == 1) {
                PlayerPrefs.SetInt("WeaponSelectedIndex", 5);
                SecondaryWeapon.gameObject.SetActive(true);
                transform.parent.gameObject.SetActive(false);
            }
        } else if (CounterForWeapon == 5) {
            if (PlayerPrefs.GetInt("Level10Completed") == 1) {
                PlayerPrefs.SetInt("WeaponSelectedIndex", 6);
                SecondaryWeapon.gameObject.SetActive(true);
                transform.parent.gameObject.SetActive(false);
            }
        } else if (CounterForWeapon == 6) {
            if (PlayerPrefs.GetInt("Level12Completed") == 1) {
                PlayerPrefs.SetInt("WeaponSelectedIndex", 7);
                SecondaryWeapon.gameObject.SetActive(true);
                transform.parent.gameObject.SetActive(false);
            }
        } else if (CounterForWeapon == 7) {
            if (PlayerPrefs.GetInt("Level14Completed") == 1) {
                PlayerPrefs.SetInt("WeaponSelectedIndex", 8);
                SecondaryWeapon.gameObject.SetActive(true);
                transform.parent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Uses the same lock rules as SecondaryWeaponActive, but stores the 1-based slot under
    /// SWeaponSelectedIndex and then calls LoadLevelFunc instead of switching panels. A locked slot
    /// produces only the click sound.
    /// </summary>
    public void SelectButton() {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();

        if (CounterForWeapon == 0) {
            PlayerPrefs.SetInt("SWeaponSelectedIndex", 1);
            LoadLevelFunc();
        } else if (CounterForWeapon == 1) {
            // Example: counter 1 with Level2Completed equal to 1 stores SWeaponSelectedIndex 2 and
            // loads; with the key unset, nothing is stored.
            if (PlayerPrefs.GetInt("Level2Completed") == 1) {
                PlayerPrefs.SetInt("SWeaponSelectedIndex", 2);
                LoadLevelFunc();
            }
        } else if (CounterForWeapon == 2) {
            if (PlayerPrefs.GetInt("Level4Completed") == 1) {
                PlayerPrefs.SetInt("SWeaponSelectedIndex", 3);
                LoadLevelFunc();
            }
        } else if (CounterForWeapon == 3) {
            if (PlayerPrefs.GetInt("Level6Completed") == 1) {
                PlayerPrefs.SetInt("SWeaponSelectedIndex", 4);
                LoadLevelFunc();
            }
        } else if (CounterForWeapon == 4) {
            if (PlayerPrefs.GetInt("Level8Completed") == 1) {
                PlayerPrefs.SetInt("SWeaponSelectedIndex", 5);
                LoadLevelFunc();
            }
        } else if (CounterForWeapon == 5) {
            if (PlayerPrefs.GetInt("Level10Completed") == 1) {
                PlayerPrefs.SetInt("SWeaponSelectedIndex", 6);
                LoadLevelFunc();
            }
        } else if (CounterForWeapon == 6) {
            if (PlayerPrefs.GetInt("Level12Completed") == 1) {
                PlayerPrefs.SetInt("SWeaponSelectedIndex", 7);
                LoadLevelFunc();
            }
        } else if (CounterForWeapon == 7) {
            if (PlayerPrefs.GetInt("Level14Completed") == 1) {
                PlayerPrefs.SetInt("SWeaponSelectedIndex", 8);
                LoadLevelFunc();
            }
        }
    }


    /// <summary>
    /// Advances to the next slot, wrapping 7 to 0, and shows it on whichever panel is active. The
    /// Up and Down flags on WeaponInfo are cleared here. The called slot method clears them again
    /// and plays a second click sound.
    /// </summary>
    public void NextButton() {

        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();

        // The panel is read on every click. If panels switch between clicks, the next step uses
        // the other method set but keeps the shared counter.
        if (CanvasPanelHandler.Instance.PrimaryWeapon.gameObject.activeInHierarchy) {
            // From 7 the counter returns to 0, so repeated clicks cycle 0, 1, ..., 7, 0.
            if (CounterForWeapon < 7) {
                CounterForWeapon++;
            } else {
                CounterForWeapon = 0;
            }

            // Each slot branch sets CarSelectedIndex and the lock message around the slot call.
            // The message rule is the same one the called method applies, so the final state
            // matches what that method leaves on its own.
            if (CounterForWeapon == 0) {
                LockText.gameObject.SetActive(false);
                CarSelectedIndex = 0;

                Weapon1Active();
                LockText.gameObject.SetActive(false);
            } else if (CounterForWeapon == 1) {
                LockText.gameObject.SetActive(false);
                CarSelectedIndex = 1;

                Weapon2Active();

                // Slot 1 stays locked until Level2Completed is 1, and the message names the next
                // level, 3. The same offset holds for every slot: key Level{2n}, message level
                // 2n+1.
                if (PlayerPrefs.GetInt("Level2Completed") != 1) {

                    LockText.gameObject.SetActive(true);
                    LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 3";
                } else {
                    LockText.gameObject.SetActive(false);
                }
            } else if (CounterForWeapon == 2) {
                LockText.gameObject.SetActive(false);
                CarSelectedIndex = 2;

                Weapon3Active();

                if (PlayerPrefs.GetInt("Level4Completed") != 1) {
                    LockText.gameObject.SetActive(true);
                    LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 5";
                } else {
                    LockText.gameObject.SetActive(false);
                }
            } else if (CounterForWeapon == 3) {
                LockText.gameObject.SetActive(false);
                CarSelectedIndex = 3;

                Weapon4Active();

                if (PlayerPrefs.GetInt("Level6Completed") != 1) {
                    LockText.gameObject.SetActive(true);
                    LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 7";
                } else {
                    LockText.gameObject.SetActive(false);
                }

            } else if (CounterForWeapon == 4) {
                LockText.gameObject.SetActive(false);
                CarSelectedIndex = 4;

                Weapon5Active();

                if (PlayerPrefs.GetInt("Level8Completed") != 1) {
                    LockText.gameObject.SetActive(true);
                    LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 9";
                } else {
                    LockText.gameObject.SetActive(false);
                }

            } else if (CounterForWeapon == 5) {
                LockText.gameObject.SetActive(false);
                CarSelectedIndex = 5;

                Weapon6Active();

                if (PlayerPrefs.GetInt("Level10Completed") != 1) {
                    LockText.gameObject.SetActive(true);
                    LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 11";
                } else {
                    LockText.gameObject.SetActive(false);
                }
            } else if (CounterForWeapon == 6) {
                LockText.gameObject.SetActive(false);
                CarSelectedIndex = 6;

                Weapon7Active();

                if (PlayerPrefs.GetInt("Level12Completed") != 1) {
                    LockText.gameObject.SetActive(true);
                    LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 13";
                } else {
                    LockText.gameObject.SetActive(false);
                }
            } else if (CounterForWeapon == 7) {
                LockText.gameObject.SetActive(false);
                CarSelectedIndex = 7;

                Weapon8Active();

                if (PlayerPrefs.GetInt("Level14Completed") != 1) {
                    LockText.gameObject.SetActive(true);
                    LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 15";
                } else {
                    LockText.gameObject.SetActive(false);
                }
            }
        } else {


            // Same step and wrap as the primary branch, with the SWeapon methods.
            if (CounterForWeapon < 7) {
                CounterForWeapon++;
            } else {
                CounterForWeapon = 0;
            }

            if (CounterForWeapon == 0) {
                LockText.gameObject.SetActive(false);
                CarSelectedIndex = 0;

                SWeapon1Active();
                LockText.gameObject.SetActive(false);
            } else if (CounterForWeapon == 1) {
                LockText.gameObject.SetActive(false);
                CarSelectedIndex = 1;

                SWeapon2Active();

                // Lock check for slot 1 on the secondary panel, using the same rule as the primary
                // branch.
                if (PlayerPrefs.GetInt("Level2Completed") != 1) {

                        LockText.gameObject.SetActive(true);
                        LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 3";
                    } else {
                        LockText.gameObject.SetActive(false);
                    }
            } else if (CounterForWeapon == 2) {
                LockText.gameObject.SetActive(false);
                CarSelectedIndex = 2;

                SWeapon3Active();

                if (PlayerPrefs.GetInt("Level4Completed") != 1) {
                    LockText.gameObject.SetActive(true);
                    LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 5";
                } else {
                    LockText.gameObject.SetActive(false);
                }
            } else if (CounterForWeapon == 3) {
                LockText.gameObject.SetActive(false);
                CarSelectedIndex = 3;

                SWeapon4Active();

                if (PlayerPrefs.GetInt("Level6Completed") != 1) {
                    LockText.gameObject.SetActive(true);
                    LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 7";
                } else {
                    LockText.gameObject.SetActive(false);
                }

            } else if (CounterForWeapon == 4) {
                LockText.gameObject.SetActive(false);
                CarSelectedIndex = 4;

                SWeapon5Active();

                if (PlayerPrefs.GetInt("Level8Completed") != 1) {
                    LockText.gameObject.SetActive(true);
                    LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 9";
                } else {
                    LockText.gameObject.SetActive(false);
                }

            } else if (CounterForWeapon == 5) {
                LockText.gameObject.SetActive(false);
                CarSelectedIndex = 5;

                SWeapon6Active();

                if (PlayerPrefs.GetInt("Level10Completed") != 1) {
                    LockText.gameObject.SetActive(true);
                    LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 11";
                } else {
                    LockText.gameObject.SetActive(false);
                }
            } else if (CounterForWeapon == 6) {
                LockText.gameObject.SetActive(false);
                CarSelectedIndex = 6;

                SWeapon7Active();

                if (PlayerPrefs.GetInt("Level12Completed") != 1) {
                    LockText.gameObject.SetActive(true);
                    LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 13";
                } else {
                    LockText.gameObject.SetActive(false);
                }
            } else if (CounterForWeapon == 7) {
                LockText.gameObject.SetActive(false);
                CarSelectedIndex = 7;

                SWeapon8Active();

                if (PlayerPrefs.GetInt("Level14Completed") != 1) {
                    LockText.gameObject.SetActive(true);
                    LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 15";
                } else {
                    LockText.gameObject.SetActive(false);
                }
            }
        }
        }


    /// <summary>
    /// Steps back one slot, wrapping 0 to 7. Unlike NextButton, it leaves CarSelectedIndex and the
    /// lock message entirely to the called slot method, which sets both.
    /// </summary>
    public void PreviousButton() {

        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();

        if (CanvasPanelHandler.Instance.PrimaryWeapon.gameObject.activeInHierarchy) {
            // Example: counter 0 becomes 7, and counter 3 becomes 2.
            if (CounterForWeapon > 0) {
                CounterForWeapon--;
            } else {
                CounterForWeapon = 7;
            }

            if (CounterForWeapon == 0) {
                Weapon1Active();
            } else if (CounterForWeapon == 1) {
                Weapon2Active();
            } else if (CounterForWeapon == 2) {
                Weapon3Active();
            } else if (CounterForWeapon == 3) {
                Weapon4Active();
            } else if (CounterForWeapon == 4) {
                Weapon5Active();
            } else if (CounterForWeapon == 5) {
                Weapon6Active();
            } else if (CounterForWeapon == 6) {
                Weapon7Active();
            } else if (CounterForWeapon == 7) {
                Weapon8Active();
            }
        } else {
            // Secondary panel: same step and wrap, calling the SWeapon methods.
            if (CounterForWeapon > 0) {
                CounterForWeapon--;
            } else {
                CounterForWeapon = 7;
            }

            if (CounterForWeapon == 0) {
                SWeapon1Active();
            } else if (CounterForWeapon == 1) {
                SWeapon2Active();
            } else if (CounterForWeapon == 2) {
                SWeapon3Active();
            } else if (CounterForWeapon == 3) {
                SWeapon4Active();
            } else if (CounterForWeapon == 4) {
                SWeapon5Active();
            } else if (CounterForWeapon == 5) {
                SWeapon6Active();
            } else if (CounterForWeapon == 6) {
                SWeapon7Active();
            } else if (CounterForWeapon == 7) {
                SWeapon8Active();
            }
        }
    }

    /// <summary>
    /// Hides every slot object and, when any buttons are assigned, the first eight buttons. It then
    /// sets StartFadeIn on the FadeCanvas of CanvasPanelHandler's WeaponSelection object. It reads
    /// no selection state, because SelectButton stores the index before calling it. Another click
    /// sound plays here after SelectButton's own.
    /// </summary>
    void LoadLevelFunc() {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        Weapon[0].SetActive(false);
        Weapon[1].SetActive(false);
        Weapon[2].SetActive(false);
        Weapon[3].SetActive(false);
        Weapon[4].SetActive(false);
        Weapon[5].SetActive(false);
        Weapon[6].SetActive(false);
        Weapon[7].SetActive(false);

        // A non-empty array must hold at least eight entries, since indices 0 to 7 are used
        // without a length check.
        if (ButtonWeaponObj.Length > 0) {
            ButtonWeaponObj[0].gameObject.SetActive(false);
            ButtonWeaponObj[1].gameObject.SetActive(false);
            ButtonWeaponObj[2].gameObject.SetActive(false);
            ButtonWeaponObj[3].gameObject.SetActive(false);
            ButtonWeaponObj[4].gameObject.SetActive(false);
            ButtonWeaponObj[5].gameObject.SetActive(false);
            ButtonWeaponObj[6].gameObject.SetActive(false);
            ButtonWeaponObj[7].gameObject.SetActive(false);
        }

        // Requires WeaponSelection to carry a FadeCanvas component.
        CanvasPanelHandler.Instance.WeaponSelection.GetComponent<FadeCanvas>().StartFadeIn = true;


    }

    /// <summary>
    /// Selects slot 0 on the primary panel. It clears WeaponInfo's Up and Down flags, hides the
    /// lock message because slot 0 has no key, sets both static indices to 0, shows Weapon[0] alone
    /// and tints button 0 green.
    /// </summary>
    public void Weapon1Active() {
        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        LockText.gameObject.SetActive(false);
        CarSelectedIndex = 0;

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();

        CounterForWeapon = 0;
        Weapon[7].SetActive(false);
        Weapon[0].SetActive(true);
        Weapon[1].SetActive(false);
        Weapon[2].SetActive(false);
        Weapon[3].SetActive(false);
        Weapon[4].SetActive(false);
        Weapon[5].SetActive(false);
        Weapon[6].SetActive(false);

        // The loop runs to the array length, so buttons past index 7 are tinted white. Button 0
        // turns green only if the array has at least one entry.
        for (int i = 0; i < ButtonWeaponObj.Length; i++) {
             
            if (i == 0) {

                ButtonWeaponObj[i].GetComponent<Image>().color = Color.green;
            } else {
                ButtonWeaponObj[i].GetComponent<Image>().color = Color.white;
            }

        }
    }

    /// <summary>
    /// Selects slot 1 with the same steps as Weapon1Active, plus the lock check on Level2Completed.
    /// The slot is displayed even when the lock message is shown, so locked slots stay viewable
    /// while SecondaryWeaponActive and SelectButton refuse to confirm them.
    /// </summary>
    public void Weapon2Active() {
        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        // The message is hidden first and then set by the check below, so it reflects only this
        // slot.
        LockText.gameObject.SetActive(false);
        CarSelectedIndex = 1;

        if (PlayerPrefs.GetInt("Level2Completed") != 1) {
            LockText.gameObject.SetActive(true);
            LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 3";
        } else {
            LockText.gameObject.SetActive(false);
        }

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        CounterForWeapon = 1;

        // Index 1 turns green only if ButtonWeaponObj has at least two entries.
        for (int i = 0; i < ButtonWeaponObj.Length; i++) {

            if (i == 1) {

                ButtonWeaponObj[i].GetComponent<Image>().color = Color.green;
            } else {
                ButtonWeaponObj[i].GetComponent<Image>().color = Color.white;
            }

        }

        // All eight Weapon entries are set, so whichever slot was visible before is turned off
        // regardless of which method ran last.
        Weapon[7].SetActive(false);
        Weapon[1].SetActive(true);
        Weapon[0].SetActive(false);
        Weapon[2].SetActive(false);
        Weapon[3].SetActive(false);
        Weapon[4].SetActive(false);
        Weapon[5].SetActive(false);
        Weapon[6].SetActive(false);
    }


    /// <summary>
    /// Selects slot 2, which stays locked until Level4Completed is 1. It does not hide the lock
    /// message first, but both branches of the check set its visibility, so the end result matches
    /// the other slot methods.
    /// </summary>
    public void Weapon3Active() {
        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        CarSelectedIndex = 2;

        if (PlayerPrefs.GetInt("Level4Completed") != 1) {
            LockText.gameObject.SetActive(true);
            LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 5";
        } else {
            LockText.gameObject.SetActive(false);

        }
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        CounterForWeapon = 2;


        for (int i = 0; i < ButtonWeaponObj.Length; i++) {

            if (i == 2) {

                ButtonWeaponObj[i].GetComponent<Image>().color = Color.green;
            } else {
                ButtonWeaponObj[i].GetComponent<Image>().color = Color.white;
            }

        }

        Weapon[7].SetActive(false);
        Weapon[2].SetActive(true);
        Weapon[1].SetActive(false);
        Weapon[0].SetActive(false);
        Weapon[3].SetActive(false);
        Weapon[4].SetActive(false);
        Weapon[5].SetActive(false);
        Weapon[6].SetActive(false);
    }

    /// <summary>
    /// Slot 3, guarded by Level6Completed; the message names level 7.
    /// </summary>
    public void Weapon4Active() {
        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        LockText.gameObject.SetActive(false);
        CarSelectedIndex = 3;

        if (PlayerPrefs.GetInt("Level6Completed") != 1) {
            LockText.gameObject.SetActive(true);
            LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 7";
        } else {
            LockText.gameObject.SetActive(false);
        }

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        CounterForWeapon = 3;


        for (int i = 0; i < ButtonWeaponObj.Length; i++) {

            if (i == 3) {

                ButtonWeaponObj[i].GetComponent<Image>().color = Color.green;
            } else {
                ButtonWeaponObj[i].GetComponent<Image>().color = Color.white;
            }

        }

        Weapon[7].SetActive(false);
        Weapon[3].SetActive(true);
        Weapon[2].SetActive(false);
        Weapon[1].SetActive(false);
        Weapon[0].SetActive(false);
        Weapon[4].SetActive(false);
        Weapon[5].SetActive(false);
        Weapon[6].SetActive(false);
    }

    /// <summary>
    /// Slot 4, guarded by Level8Completed with message level 9. Start picks this slot when
    /// Level8Completed is the highest key set to 1.
    /// </summary>
    public void Weapon5Active() {

        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        LockText.gameObject.SetActive(false);
        CarSelectedIndex = 4;

        if (PlayerPrefs.GetInt("Level8Completed") != 1) {
            LockText.gameObject.SetActive(true);
            LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 9";
        } else {
            LockText.gameObject.SetActive(false);
        }

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        CounterForWeapon = 4;

        for (int i = 0; i < ButtonWeaponObj.Length; i++) {

            if (i == 4) {

                ButtonWeaponObj[i].GetComponent<Image>().color = Color.green;
            } else {
                ButtonWeaponObj[i].GetComponent<Image>().color = Color.white;
            }

        }

        // The SetActive order differs between these methods, but only the final states matter:
        // Weapon[4] on, all others off.
        Weapon[7].SetActive(false);
        Weapon[4].SetActive(true);
        Weapon[2].SetActive(false);
        Weapon[1].SetActive(false);
        Weapon[0].SetActive(false);
        Weapon[3].SetActive(false);
        Weapon[5].SetActive(false);
        Weapon[6].SetActive(false);
    }

    /// <summary>
    /// Slot 5, guarded by Level10Completed; the message names level 11.
    /// </summary>
    public void Weapon6Active() {

        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        LockText.gameObject.SetActive(false);
        CarSelectedIndex = 5;

        if (PlayerPrefs.GetInt("Level10Completed") != 1) {
            LockText.gameObject.SetActive(true);
            LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 11";
        } else {
            LockText.gameObject.SetActive(false);
        }

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        CounterForWeapon = 5;

        for (int i = 0; i < ButtonWeaponObj.Length; i++) {

            if (i == 5) {

                ButtonWeaponObj[i].GetComponent<Image>().color = Color.green;
            } else {
                ButtonWeaponObj[i].GetComponent<Image>().color = Color.white;
            }

        }

        Weapon[7].SetActive(false);
        Weapon[5].SetActive(true);
        Weapon[4].SetActive(false);
        Weapon[2].SetActive(false);
        Weapon[1].SetActive(false);
        Weapon[0].SetActive(false);
        Weapon[3].SetActive(false);
        Weapon[6].SetActive(false);
    }

    /// <summary>
    /// Slot 6, guarded by Level12Completed; the message names level 13.
    /// </summary>
    public void Weapon7Active() {

        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        LockText.gameObject.SetActive(false);
        CarSelectedIndex = 6;

        if (PlayerPrefs.GetInt("Level12Completed") != 1) {
            LockText.gameObject.SetActive(true);
            LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 13";
        } else {
            LockText.gameObject.SetActive(false);
        }

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        CounterForWeapon = 6;

        for (int i = 0; i < ButtonWeaponObj.Length; i++) {

            if (i == 6) {

                ButtonWeaponObj[i].GetComponent<Image>().color = Color.green;
            } else {
                ButtonWeaponObj[i].GetComponent<Image>().color = Color.white;
            }

        }

        Weapon[7].SetActive(false);
        Weapon[6].SetActive(true);
        Weapon[5].SetActive(false);
        Weapon[4].SetActive(false);
        Weapon[2].SetActive(false);
        Weapon[1].SetActive(false);
        Weapon[0].SetActive(false);
        Weapon[3].SetActive(false);
    }

    /// <summary>
    /// Last slot, 7, guarded by Level14Completed with message level 15. NextButton wraps from here
    /// to slot 0, and PreviousButton reaches it from slot 0.
    /// </summary>
    public void Weapon8Active() {

        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        LockText.gameObject.SetActive(false);
        CarSelectedIndex = 7;

        if (PlayerPrefs.GetInt("Level14Completed") != 1) {
            LockText.gameObject.SetActive(true);
            LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 15";
        } else {
            LockText.gameObject.SetActive(false);
        }

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        CounterForWeapon = 7;

        for (int i = 0; i < ButtonWeaponObj.Length; i++) {

            if (i == 7) {

                ButtonWeaponObj[i].GetComponent<Image>().color = Color.green;
            } else {
                ButtonWeaponObj[i].GetComponent<Image>().color = Color.white;
            }

        }

        Weapon[7].SetActive(true);
        Weapon[6].SetActive(false);
        Weapon[5].SetActive(false);
        Weapon[4].SetActive(false);
        Weapon[2].SetActive(false);
        Weapon[1].SetActive(false);
        Weapon[0].SetActive(false);
        Weapon[3].SetActive(false);
    }


    /// <summary>
    /// Secondary-panel counterpart of Weapon1Active. It sets the same fields, the same Weapon entry
    /// and the same tints, so both panels share one Weapon array, one ButtonWeaponObj array and one
    /// counter.
    /// </summary>
    public void SWeapon1Active() {
        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        LockText.gameObject.SetActive(false);
        CarSelectedIndex = 0;

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();

        CounterForWeapon = 0;


        for (int i = 0; i < ButtonWeaponObj.Length; i++) {

            if (i == 0) {

                ButtonWeaponObj[i].GetComponent<Image>().color = Color.green;
            } else {
                ButtonWeaponObj[i].GetComponent<Image>().color = Color.white;
            }

        }

        // Here the Weapon entries are set in index order; the primary-panel methods use a mixed
        // order with the same end state.
        Weapon[0].SetActive(true);
        Weapon[1].SetActive(false);
        Weapon[2].SetActive(false);
        Weapon[3].SetActive(false);
        Weapon[4].SetActive(false);
        Weapon[5].SetActive(false);
        Weapon[6].SetActive(false);
        Weapon[7].SetActive(false);
    }

    /// <summary>
    /// Slot 1 on the secondary panel, locked until Level2Completed is 1, with the same result as
    /// Weapon2Active.
    /// </summary>
    public void SWeapon2Active() {
        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        LockText.gameObject.SetActive(false);
        CarSelectedIndex = 1;

        if (PlayerPrefs.GetInt("Level2Completed") != 1) {
            LockText.gameObject.SetActive(true);
            LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 3";
        } else {
            LockText.gameObject.SetActive(false);
        }

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        CounterForWeapon = 1;

        for (int i = 0; i < ButtonWeaponObj.Length; i++) {

            if (i == 1) {

                ButtonWeaponObj[i].GetComponent<Image>().color = Color.green;
            } else {
                ButtonWeaponObj[i].GetComponent<Image>().color = Color.white;
            }

        }

        Weapon[0].SetActive(false);
        Weapon[1].SetActive(true);
        Weapon[2].SetActive(false);
        Weapon[3].SetActive(false);
        Weapon[4].SetActive(false);
        Weapon[5].SetActive(false);
        Weapon[6].SetActive(false);
        Weapon[7].SetActive(false);
    }


    /// <summary>
    /// Slot 2, key Level4Completed, message level 5. Unlike Weapon3Active, this method hides the
    /// lock message before the check, but the outcome is the same.
    /// </summary>
    public void SWeapon3Active() {
        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        LockText.gameObject.SetActive(false);

        CarSelectedIndex = 2;

        if (PlayerPrefs.GetInt("Level4Completed") != 1) {
            LockText.gameObject.SetActive(true);
            LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 5";
        } else {
            LockText.gameObject.SetActive(false);
        }
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        CounterForWeapon = 2;


        for (int i = 0; i < ButtonWeaponObj.Length; i++) {

            if (i == 2) {

                ButtonWeaponObj[i].GetComponent<Image>().color = Color.green;
            } else {
                ButtonWeaponObj[i].GetComponent<Image>().color = Color.white;
            }

        }

        Weapon[0].SetActive(false);
        Weapon[1].SetActive(false);
        Weapon[2].SetActive(true);
        Weapon[3].SetActive(false);
        Weapon[4].SetActive(false);
        Weapon[5].SetActive(false);
        Weapon[6].SetActive(false);
        Weapon[7].SetActive(false);
    }

    /// <summary>
    /// Slot 3, key Level6Completed, message level 7, with the same end state as Weapon4Active.
    /// </summary>
    public void SWeapon4Active() {
        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        LockText.gameObject.SetActive(false);
        CarSelectedIndex = 3;

        if (PlayerPrefs.GetInt("Level6Completed") != 1) {
            LockText.gameObject.SetActive(true);
            LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 7";
        } else {
            LockText.gameObject.SetActive(false);
        }

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        CounterForWeapon = 3;


        for (int i = 0; i < ButtonWeaponObj.Length; i++) {

            if (i == 3) {

                ButtonWeaponObj[i].GetComponent<Image>().color = Color.green;
            } else {
                ButtonWeaponObj[i].GetComponent<Image>().color = Color.white;
            }

        }

        Weapon[0].SetActive(false);
        Weapon[1].SetActive(false);
        Weapon[2].SetActive(false);
        Weapon[3].SetActive(true);
        Weapon[4].SetActive(false);
        Weapon[5].SetActive(false);
        Weapon[6].SetActive(false);
        Weapon[7].SetActive(false);
    }

    /// <summary>
    /// Slot 4, key Level8Completed, message level 9.
    /// </summary>
    public void SWeapon5Active() {

        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        LockText.gameObject.SetActive(false);
        CarSelectedIndex = 4;

       if (PlayerPrefs.GetInt("Level8Completed") != 1) {
            LockText.gameObject.SetActive(true);
            LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 9";
        } else {
            LockText.gameObject.SetActive(false);
        }

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        CounterForWeapon = 4;

        for (int i = 0; i < ButtonWeaponObj.Length; i++) {

            if (i == 4) {

                ButtonWeaponObj[i].GetComponent<Image>().color = Color.green;
            } else {
                ButtonWeaponObj[i].GetComponent<Image>().color = Color.white;
            }

        }

        Weapon[0].SetActive(false);
        Weapon[1].SetActive(false);
        Weapon[2].SetActive(false);
        Weapon[3].SetActive(false);
        Weapon[4].SetActive(true);
        Weapon[5].SetActive(false);
        Weapon[6].SetActive(false);
        Weapon[7].SetActive(false);
    }

    /// <summary>
    /// Slot 5, key Level10Completed, message level 11.
    /// </summary>
    public void SWeapon6Active() {

        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        LockText.gameObject.SetActive(false);
        CarSelectedIndex = 5;

        if (PlayerPrefs.GetInt("Level10Completed") != 1) {
            LockText.gameObject.SetActive(true);
            LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 11";
        } else {
            LockText.gameObject.SetActive(false);
        }

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        CounterForWeapon = 5;

        for (int i = 0; i < ButtonWeaponObj.Length; i++) {

            if (i == 5) {

                ButtonWeaponObj[i].GetComponent<Image>().color = Color.green;
            } else {
                ButtonWeaponObj[i].GetComponent<Image>().color = Color.white;
            }

        }

        Weapon[0].SetActive(false);
        Weapon[1].SetActive(false);
        Weapon[2].SetActive(false);
        Weapon[3].SetActive(false);
        Weapon[4].SetActive(false);
        Weapon[5].SetActive(true);
        Weapon[6].SetActive(false);
        Weapon[7].SetActive(false);
    }

    /// <summary>
    /// Slot 6, key Level12Completed, message level 13.
    /// </summary>
    public void SWeapon7Active() {

        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        LockText.gameObject.SetActive(false);
        CarSelectedIndex = 6;

        if (PlayerPrefs.GetInt("Level12Completed") != 1) {
            LockText.gameObject.SetActive(true);
            LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 13";
        } else {
            LockText.gameObject.SetActive(false);
        }

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        CounterForWeapon = 6;

        for (int i = 0; i < ButtonWeaponObj.Length; i++) {

            if (i == 6) {

                ButtonWeaponObj[i].GetComponent<Image>().color = Color.green;
            } else {
                ButtonWeaponObj[i].GetComponent<Image>().color = Color.white;
            }

        }

        Weapon[0].SetActive(false);
        Weapon[1].SetActive(false);
        Weapon[2].SetActive(false);
        Weapon[3].SetActive(false);
        Weapon[4].SetActive(false);
        Weapon[5].SetActive(false);
        Weapon[6].SetActive(true);
        Weapon[7].SetActive(false);
    }

    /// <summary>
    /// Slot 7, key Level14Completed, message level 15. Example: with only Level14Completed set to
    /// 1, Start on the secondary panel lands here, and SelectButton then stores
    /// SWeaponSelectedIndex 8 before loading.
    /// </summary>
    public void SWeapon8Active() {

        WeaponInfo.Up = false;
        WeaponInfo.Down = false;

        LockText.gameObject.SetActive(false);
        CarSelectedIndex = 7;

        if (PlayerPrefs.GetInt("Level14Completed") != 1) {
            LockText.gameObject.SetActive(true);
            LockText.GetComponent<Text>().text = "UNLOCK AT LEVEL 15";
        } else {
            LockText.gameObject.SetActive(false);
        }

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        CounterForWeapon = 7;

        for (int i = 0; i < ButtonWeaponObj.Length; i++) {

            if (i == 7) {

                ButtonWeaponObj[i].GetComponent<Image>().color = Color.green;
            } else {
                ButtonWeaponObj[i].GetComponent<Image>().color = Color.white;
            }

        }

        Weapon[0].SetActive(false);
        Weapon[1].SetActive(false);
        Weapon[2].SetActive(false);
        Weapon[3].SetActive(false);
        Weapon[4].SetActive(false);
        Weapon[5].SetActive(false);
        Weapon[6].SetActive(false);
        Weapon[7].SetActive(true);
    }
}
