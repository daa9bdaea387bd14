using UnityEngine;

/// <summary>
/// Reads the player's input each frame and hands it on: fire to StateManager.Shoot, the move axes to PlayerControl.
/// Mobile reads the on-screen fire button and the Control Freak 2 stick; otherwise the mouse and keyboard axes.
/// </summary>
public class InputHandler : MonoBehaviour {

    public static InputHandler Instance;

    public bool Mobile = true;
    public float Horizontal;
    public float Vertical;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        bool shoot;
        if (Mobile)
        {
            shoot = FireButton.Fire;
            Horizontal = ControlFreak2.CF2Input.GetAxis("Horizontal");
            Vertical = ControlFreak2.CF2Input.GetAxis("Vertical");
        }
        else
        {
            shoot = Input.GetMouseButton(0);
            Horizontal = Input.GetAxis("Horizontal");
            Vertical = Input.GetAxis("Vertical");
        }

        StateManager.Instance.Shoot = shoot;
        PlayerControl.Instance.horizontal = Horizontal;
        PlayerControl.Instance.vertical = Vertical;
    }
}
