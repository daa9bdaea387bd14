using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A trigger around the player (switched on and off by ButtonController). trackingTargets holds the living enemies
/// inside it; the nearest becomes AutoTargetObj, which FreeCameraLook turns the rig toward.
/// </summary>
public class PlayerAutoTargetSight : MonoBehaviour {

    public static PlayerAutoTargetSight Instance;

    public List<CharacterStats> trackingTargets = new List<CharacterStats>();
    public GameObject AutoTargetObj;
    public Transform target;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        trackingTargets.RemoveAll(t => t == null || t.health <= 0);

        // A target that died or left the sight is dropped; then the nearest living one is taken.
        if (AutoTargetObj != null && !trackingTargets.Contains(AutoTargetObj.GetComponent<CharacterStats>()))
            DisableAutoTarget();

        if (AutoTargetObj == null)
        {
            target = null;
            float nearest = Mathf.Infinity;
            for (int i = 0; i < trackingTargets.Count; i++)
            {
                float d = Vector3.Distance(transform.position, trackingTargets[i].transform.position);
                if (d < nearest)
                {
                    nearest = d;
                    target = trackingTargets[i].transform;
                }
            }
            if (target != null)
                AutoTargetObj = target.gameObject;
        }

        // Once the rig has caught up with the player and faces the target, it stops turning toward it until the
        // target clears.
        FreeCameraLook rig = FreeCameraLook.Instance;
        if (AutoTargetObj != null && Vector3.Distance(rig.transform.position, rig.target.position) < 0.5f)
        {
            Vector3 toTarget = AutoTargetObj.transform.position - rig.transform.position;
            toTarget.y = 0;
            if (Vector3.Angle(rig.transform.forward, toTarget) < 2f)
                rig.FalseOnlyOnce();
        }
    }

    public void DisableAutoTarget()
    {
        AutoTargetObj = null;
        target = null;
    }

    void OnTriggerEnter(Collider other)
    {
        CharacterStats stats = other.GetComponent<CharacterStats>();
        if (stats && stats.team != 0 && stats.health > 0 && !trackingTargets.Contains(stats))
            trackingTargets.Add(stats);
    }

    void OnTriggerExit(Collider other)
    {
        trackingTargets.Remove(other.GetComponent<CharacterStats>());
    }
}
