/*
 * Runs a step-by-step tutorial. Every frame, Update walks a chain of public step flags in a fixed
 * order. For the first flag that is set, and only while the static OnlyOnce gate is open, it shows
 * a localized prompt with a typewriter effect, speaks it aloud when the language is English, and
 * switches animators, button colors and scales on entries of TutorialObjs to move the highlight
 * from the previous control to the next one. Each step then closes the gate so it plays once, and
 * OnlyOnceTrue reopens it after a delay that depends on the current flag. Nothing in this class
 * sets the step flags themselves.
 */
using Crosstales.RTVoice;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class TutorialHandling : MonoBehaviour
{
    /// <summary>
    /// Root of the tutorial UI; it is switched on in Start.
    /// </summary>
    public GameObject ParentTutorialObj;
    /// <summary>
    /// Prompt label; it must carry a TypeWriterEffect and a Text component, while its AudioSource
    /// is optional.
    /// </summary>
    public GameObject TextObj;
    /// <summary>
    /// Highlight targets addressed by fixed index; indices 0 through 10 are used, so the array
    /// needs at least eleven entries wired in the inspector in the order the steps expect.
    /// </summary>
    public GameObject[] TutorialObjs;
    /// <summary>
    /// Cache for localized prompts, one slot per step; slot 10 is shared by the get-up and zoom
    /// steps, so it needs at least eleven entries.
    /// </summary>
    public string[] Text;
    /// <summary>
    /// Enemy that stays inactive until the dog-attack step switches it on.
    /// </summary>
    public GameObject EnemyForDogAttack;
    /// <summary>
    /// Step flags, tested by Update in the order they are declared here; if several are true at
    /// once, only the first in that order runs, so a finished step's flag must be cleared for the
    /// next one to take effect.
    /// </summary>
    public bool MoveTheJoystick, DragTheFinger, MoveTheJoystickAndDragTheFinger, ShootTheTarget,ShootTheTarget2,TwoGunAndFire,JumpButton,GetUpButton,ChangeWeapon,DogAttackButton,SlowMotion,Run,ZoomIn,GameComplete;
    /// <summary>
    /// Static gate shared by every instance: true means the current step may run its setup, and
    /// each branch sets it false after running so the setup happens once per reopening.
    /// </summary>
    public static bool OnlyOnce;
    /// <summary>
    /// Set in Start, so it refers to the last instance that started.
    /// </summary>
    public static TutorialHandling Instance;
    // Use this for initialization
    void Start()
    {
        // Only enabled when present, so a label without an AudioSource still works.
        if (TextObj.GetComponent<AudioSource>())
            TextObj.GetComponent<AudioSource>().enabled = true;
        ParentTutorialObj.gameObject.SetActive(true);
        Instance = this;
        // Opening the gate here lets whichever step flag is set run on the first Update.
        OnlyOnce = true;
        // The jump control stays hidden until the jump step switches it back on.
        TutorialObjs[4].gameObject.SetActive(false);
    }
    /// <summary>
    /// Same setup as Update's MoveTheJoystick branch but without speech; it does nothing once the
    /// gate is closed.
    /// </summary>
    public void MoveTheJoystickFunc()
    {
        if ((OnlyOnce))
        {
            // Shares Text slot 0 with the MoveTheJoystick branch in Update.
            Text[0] = GetComponent<Localize>().LocalizeText("movethejoystick");
            TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[0], TextObj.GetComponent<Text>());
            TutorialObjs[0].gameObject.SetActive(true);
            TutorialObjs[0].GetComponent<Animator>().Play("MoveTheJoystick");
            OnlyOnce = false;
        }
    }
    /// <summary>
    /// Repeats Update's ZoomIn branch without speech and without checking the gate, so it runs on
    /// every call and always leaves the gate closed.
    /// </summary>
    public void ZoomInFunc()
    {
        Text[10] = GetComponent<Localize>().LocalizeText("presszoombutton");
        TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[10], TextObj.GetComponent<Text>());
        TutorialObjs[8].GetComponent<Animator>().enabled = false;
        ColorBlock color = TutorialObjs[8].gameObject.GetComponent<Button>().colors;
        color.normalColor = Color.white;
        TutorialObjs[8].gameObject.GetComponent<Button>().colors = color;
        TutorialObjs[10].GetComponent<Animator>().enabled = true;
        OnlyOnce = false;
    }
    /// <summary>
    /// Schedules the gate to reopen after a delay picked by the first matching flag: 3 s for
    /// GetUpButton, 9 s for SlowMotion, 4 s for GameComplete and 1 s otherwise. For example, with
    /// both GetUpButton and SlowMotion set, the GetUpButton test wins and the delay is 3 s. Invoke
    /// counts scaled game time, and calling this several times queues several reopenings.
    /// </summary>
    public void OnlyOnceTrue()
    {
        if (GetUpButton)
            Invoke("OnlyOncetrue", 3f);
        else if (SlowMotion)
            Invoke("OnlyOncetrue", 9f);
        else if (GameComplete)
            Invoke("OnlyOncetrue", 4f);
        else
            Invoke("OnlyOncetrue", 1f);
    }
    /// <summary>
    /// Invoked by name from OnlyOnceTrue; the string there must match this name exactly, including
    /// case, so renaming this method breaks the delayed reopen.
    /// </summary>
    void OnlyOncetrue()
    {
        OnlyOnce = true;
    }
    // Update is called once per frame
    void Update()
    {
        // Only the first true flag in this else-if chain is handled each frame.
        if(MoveTheJoystick)
        {
            if ((OnlyOnce))
            {
                Text[0] = GetComponent<Localize>().LocalizeText("movethejoystick");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[0], TextObj.GetComponent<Text>());
                // Speech is limited to English; Silence cuts off the previous prompt so two
                // prompts never overlap.
                if (Localize.currentLanguage == "English")
                {
                    Speaker.Silence();
                    Speaker.Speak(Text[0], null, null, true, 1, 1, 1, "");
                }
                TutorialObjs[0].gameObject.SetActive(true);
                TutorialObjs[0].GetComponent<Animator>().Play("MoveTheJoystick");
                OnlyOnce = false;
            }
        }
        else if (DragTheFinger)
        {
            if ((OnlyOnce))
            {
                Text[1] = GetComponent<Localize>().LocalizeText("dragthefinger");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[1], TextObj.GetComponent<Text>());
                if (Localize.currentLanguage == "English")
                {
                    Speaker.Silence();
                    Speaker.Speak(Text[1], null, null, true, 1, 1, 1, "");
                }
                // Hides the joystick hint from the previous step while showing the pointing hand.
                TutorialObjs[0].gameObject.SetActive(false);
                TutorialObjs[1].gameObject.SetActive(true);
                TutorialObjs[1].GetComponent<Animator>().Play("PointingHand");
                OnlyOnce = false;
            }
        }
        else if (MoveTheJoystickAndDragTheFinger)
        {
            if ((OnlyOnce))
            {
                Text[2] = GetComponent<Localize>().LocalizeText("movethejoystickanddragthefinger");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[2], TextObj.GetComponent<Text>());
                if (Localize.currentLanguage == "English")
                {
                    Speaker.Silence();
                    Speaker.Speak(Text[2], null, null, true, 1, 1, 1, "");
                }
                TutorialObjs[0].gameObject.SetActive(true);
                TutorialObjs[1].gameObject.SetActive(true);
                TutorialObjs[0].GetComponent<Animator>().Play("MoveTheJoystick");
                TutorialObjs[1].GetComponent<Animator>().Play("PointingHand");
                OnlyOnce = false;
            }
        }
        else if ((ShootTheTarget)||(ShootTheTarget2))
        {
            if ((OnlyOnce))
            {
                Text[3] = GetComponent<Localize>().LocalizeText("pressfirebutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[3], TextObj.GetComponent<Text>());
                if (Localize.currentLanguage == "English")
                {
                    Speaker.Silence();
                    Speaker.Speak(Text[3], null, null, true, 1, 1, 1, "");
                }
                TutorialObjs[0].gameObject.SetActive(false);
                TutorialObjs[1].gameObject.SetActive(false);
                // Disabling the animator first keeps it from overwriting the scale and colors
                // written next, which return buttons 3 and 5 to their resting look.
                TutorialObjs[3].GetComponent<Animator>().enabled = false;
                TutorialObjs[3].gameObject.transform.localScale = new Vector3(0.4819968f, 0.4819968f, 0.4819968f);
                // ColorBlock is a struct, so it is copied out, changed and assigned back; changing
                // the copy alone would not affect the button.
                ColorBlock color = TutorialObjs[3].gameObject.GetComponent<Button>().colors;
                color.normalColor = Color.white;
                TutorialObjs[3].gameObject.GetComponent<Button>().colors = color;
                TutorialObjs[3].gameObject.GetComponent<Image>().color = Color.white;
                TutorialObjs[5].GetComponent<Animator>().enabled = false;
                TutorialObjs[5].transform.localScale = new Vector3(0.4301592f, 0.05915026f, 0.4301592f);
                TutorialObjs[5].gameObject.GetComponent<Image>().color = Color.white;
                // Moves the highlight onto the fire control by starting its scaling animation.
                TutorialObjs[2].GetComponent<Animator>().enabled = true;
                TutorialObjs[2].GetComponent<Animator>().Play("FireButtonScalling");
                OnlyOnce = false;
            }
        }
        else if ((TwoGunAndFire))
       {
            if ((OnlyOnce))
            {
                Text[4] = GetComponent<Localize>().LocalizeText("presstwogunbutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[4], TextObj.GetComponent<Text>());
                if (Localize.currentLanguage == "English")
                {
                    Speaker.Silence();
                    Speaker.Speak(Text[4], null, null, true, 1, 1, 1, "");
                }
                TutorialObjs[0].gameObject.SetActive(false);
                TutorialObjs[1].gameObject.SetActive(false);
                // Freezes the fire control's pulse at its resting scale before highlighting the
                // second-gun control.
                TutorialObjs[2].gameObject.transform.localScale = new Vector3(0.60206f, 0.60206f, 0.60206f);
                TutorialObjs[2].GetComponent<Animator>().enabled = false;
                ColorBlock color = TutorialObjs[2].gameObject.GetComponent<Button>().colors;
                color.normalColor = Color.white;
                TutorialObjs[2].gameObject.GetComponent<Button>().colors = color;
                TutorialObjs[3].GetComponent<Animator>().enabled = true;
                TutorialObjs[3].GetComponent<Animator>().Play("SecondGunScalling");
                OnlyOnce = false;
            }
        }
        else if ((JumpButton))
        {
            if ((OnlyOnce))
            {
                // Re-shows the control that Start hid, before it is highlighted.
                TutorialObjs[4].gameObject.SetActive(true);
                Text[5] = GetComponent<Localize>().LocalizeText("pressjumpbutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[5], TextObj.GetComponent<Text>());
                if (Localize.currentLanguage == "English")
                {
                    Speaker.Silence();
                    Speaker.Speak(Text[5], null, null, true, 1, 1, 1, "");
                }
                TutorialObjs[2].gameObject.transform.localScale = new Vector3(0.60206f, 0.60206f, 0.60206f);
                TutorialObjs[2].GetComponent<Animator>().enabled = false;
                ColorBlock color = TutorialObjs[2].gameObject.GetComponent<Button>().colors;
                color.normalColor = Color.white;
                TutorialObjs[2].gameObject.GetComponent<Button>().colors = color;
                TutorialObjs[3].GetComponent<Animator>().enabled = false;
                TutorialObjs[3].gameObject.transform.localScale = new Vector3(0.4819968f, 0.4819968f, 0.4819968f);
                TutorialObjs[3].gameObject.GetComponent<Image>().color = Color.white;
                TutorialObjs[4].GetComponent<Animator>().enabled = true;
                // Reuses the fire button's scaling clip for the jump control.
                TutorialObjs[4].GetComponent<Animator>().Play("FireButtonScalling");
                OnlyOnce = false;
            }
        }
        else if ((GetUpButton))
        {
            if ((OnlyOnce))
            {
                print("GetUp");
                // Writes Text slot 10, the same slot the zoom step uses later.
                Text[10] = GetComponent<Localize>().LocalizeText("pressgetubbutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[10], TextObj.GetComponent<Text>());
                if (Localize.currentLanguage == "English")
                {
                    Speaker.Silence();
                    Speaker.Speak(Text[10], null, null, true, 1, 1, 1, "");
                }
                // Stops the jump highlight and restores its normal color, then starts the
                // highlight on control 9.
                TutorialObjs[4].GetComponent<Animator>().enabled = false;
                ColorBlock color = TutorialObjs[4].gameObject.GetComponent<Button>().colors;
                color.normalColor = Color.white;
                TutorialObjs[4].gameObject.GetComponent<Button>().colors = color;
                TutorialObjs[9].GetComponent<Animator>().enabled = true;
                OnlyOnce = false;
            }
        }
        else if ((ChangeWeapon))
        {
            if ((OnlyOnce))
            {
                // Clears the jump highlight again here in case the get-up step was skipped.
                TutorialObjs[4].GetComponent<Animator>().enabled = false;
                ColorBlock color = TutorialObjs[4].gameObject.GetComponent<Button>().colors;
                color.normalColor = Color.white;
                TutorialObjs[4].gameObject.GetComponent<Button>().colors = color;
                Text[6] = GetComponent<Localize>().LocalizeText("pressswitchbutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[6], TextObj.GetComponent<Text>());
                if (Localize.currentLanguage == "English")
                {
                    Speaker.Silence();
                    Speaker.Speak(Text[6], null, null, true, 1, 1, 1, "");
                }
                // Clears the highlights on controls 9 and 2 so that only control 5 animates after
                // this step.
                TutorialObjs[9].GetComponent<Animator>().enabled = false;
                TutorialObjs[9].GetComponent<Animator>().enabled = false;
                color = TutorialObjs[9].gameObject.GetComponent<Button>().colors;
                color.normalColor = Color.white;
                TutorialObjs[9].gameObject.GetComponent<Button>().colors = color;
                TutorialObjs[2].gameObject.transform.localScale = new Vector3(0.60206f, 0.60206f, 0.60206f);
                TutorialObjs[2].GetComponent<Animator>().enabled = false;
                color = TutorialObjs[2].gameObject.GetComponent<Button>().colors;
                color.normalColor = Color.white;
                TutorialObjs[2].gameObject.GetComponent<Button>().colors = color;
                OnlyOnce = false;
                // Enabling this after the gate closes makes no difference, since everything here
                // runs in the same frame.
                TutorialObjs[5].GetComponent<Animator>().enabled = true;
            }
        }
        else if ((DogAttackButton))
        {
            if ((OnlyOnce))
            {
                // Hides control 2 during the dog step; the slow-motion step shows it again.
                TutorialObjs[2].SetActive(false);
               
               
                // Activates the target enemy and moves the dog and the player into place for the
                // attack.
                EnemyForDogAttack.gameObject.SetActive(true);
                // The dog's NavMeshAgent is off while it is moved by hand and turned back on
                // afterwards.
                DogScript.Instance.GetComponent<NavMeshAgent>().enabled = false;
                DogScript.Instance.transform.parent = PlayerControl.Instance.transform;
                DogScript.Instance.transform.position = Vector3.zero;
                // The dog is placed at this offset in the player's local space; while it is still
                // a child, moving the player to (-117, -13.198, 69.69) carries the dog along, so
                // it ends up beside the player at the new spot.
                DogScript.Instance.transform.localPosition = new Vector3(-0.549f, 0, -1.564f);
                PlayerControl.Instance.transform.position = new Vector3(-117, -13.198f, 69.69f);
                // Detaching keeps the dog's new world position but frees it from following the
                // player.
                DogScript.Instance.transform.parent = null;
                DogScript.Instance.GetComponent<NavMeshAgent>().enabled = true;
               
                Text[7] = GetComponent<Localize>().LocalizeText("pressdogbutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[7], TextObj.GetComponent<Text>());
                if (Localize.currentLanguage == "English")
                {
                    Speaker.Silence();
                    Speaker.Speak(Text[7], null, null, true, 1, 1, 1, "");
                }
                // Moves the highlight from control 5 to control 6.
                TutorialObjs[5].GetComponent<Animator>().enabled = false;
                TutorialObjs[5].gameObject.GetComponent<Image>().color = Color.white;
                TutorialObjs[6].GetComponent<Animator>().enabled = true;
                OnlyOnce = false;
            }
        }
        else if ((SlowMotion))
        {
            if ((OnlyOnce))
            {
                // Brings back control 2, which the dog step hid.
                TutorialObjs[2].SetActive(true);
                TutorialObjs[2].SetActive(true);
                Text[8] = GetComponent<Localize>().LocalizeText("pressslowbutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[8], TextObj.GetComponent<Text>());
                if (Localize.currentLanguage == "English")
                {
                    Speaker.Silence();
                    Speaker.Speak(Text[8], null, null, true, 1, 1, 1, "");
                }
                // Moves the highlight from control 6 to control 7.
                TutorialObjs[6].GetComponent<Animator>().enabled = false;
                ColorBlock color = TutorialObjs[6].gameObject.GetComponent<Button>().colors;
                color.normalColor = Color.white;
                TutorialObjs[6].gameObject.GetComponent<Button>().colors = color;
                TutorialObjs[7].GetComponent<Animator>().enabled = true;
                OnlyOnce = false;
            }
        }
        else if ((Run))
        {
            if ((OnlyOnce))
            {
                Text[9] = GetComponent<Localize>().LocalizeText("pressrunbutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[9], TextObj.GetComponent<Text>());
                if (Localize.currentLanguage == "English")
                {
                    Speaker.Silence();
                    Speaker.Speak(Text[9], null, null, true, 1, 1, 1, "");
                }
                // Moves the highlight from control 7 to control 8.
                TutorialObjs[7].GetComponent<Animator>().enabled = false;
                ColorBlock color = TutorialObjs[7].gameObject.GetComponent<Button>().colors;
                color.normalColor = Color.white;
                TutorialObjs[7].gameObject.GetComponent<Button>().colors = color;
                TutorialObjs[8].GetComponent<Animator>().enabled = true;
                OnlyOnce = false;
            }
        }
        else if ((ZoomIn))
        {
            if ((OnlyOnce))
            {
                Text[10] = GetComponent<Localize>().LocalizeText("presszoombutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[10], TextObj.GetComponent<Text>());
                if (Localize.currentLanguage == "English")
                {
                    Speaker.Silence();
                    Speaker.Speak(Text[10], null, null, true, 1, 1, 1, "");
                }
                // Moves the highlight from control 8 to control 10; ZoomInFunc does the same
                // outside Update.
                TutorialObjs[8].GetComponent<Animator>().enabled = false;
                ColorBlock color = TutorialObjs[8].gameObject.GetComponent<Button>().colors;
                color.normalColor = Color.white;
                TutorialObjs[8].gameObject.GetComponent<Button>().colors = color;
                TutorialObjs[10].GetComponent<Animator>().enabled = true;
                OnlyOnce = false;
            }
        }
        else if (GameComplete)
        {
            if ((OnlyOnce))
            {
                // Unlike the other branches, this one leaves OnlyOnce open, so the call repeats
                // every frame while both GameComplete and OnlyOnce stay true.
                GameOverAndCompleteHandler.Instance.GameCompleteFunc();
            }
        }
    }
}
