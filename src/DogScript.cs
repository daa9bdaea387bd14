using UnityEngine;
using UnityEngine.AI;

public class DogScript : MonoBehaviour
{


    //Dog companion with its own AI: it follows the player and,
    //when ordered to attack, runs to the target and kills that enemy

    //We added a sound also.
    private UnityEngine.AI.NavMeshAgent agent; // the navmesh agent

    public GameObject Target;           //For targeting an Object

    public GameObject Player;           //Player GameObject

    public GameObject PlayerBack;           //Player Back

    public bool AttackMode;   //When you want to attack something so the following script should follow your command
    public float AgentrotSpeed;
    private float DefaultStoppingDistance;
    public ParticleSystem BloodEffect;
    public static DogScript Instance;
    public bool TargetToPlayer;          //This for return to player

    private bool OnlyOnceBarkSound = true;

    private bool OnlyOnceBiteSound = true;

    private float DefaultSpeed;

    private bool OnlyOnceAttackFunc = true;

    private bool OnlyOnceDieAnimation = true;

    private float distance;

    public float AttackRunSpeed = 4.5f;
    //We don't start from Monobehaviour Start we cant the eny class because if do like this u will have liitle glitches.
    public void AwakeInit()
    {
        Instance = this;
        Target = Player; //Target from start should be the player
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>(); //Getting navmesh component
        DefaultSpeed = agent.speed; //Default speed for toggle between speeds
        DefaultStoppingDistance = agent.stoppingDistance;
        agent.enabled = false;

    }

    void Start()
    {
        // Detaching lets the dog move independently of whatever it was spawned under.
        transform.parent = null; //We don't have script which attaches to other object so don't have any parent we need to be null

    }

    public float ReturnDistance()
    {
        // Target must not be null here.
        return Vector3.Distance(this.transform.position, Target.transform.position);
    }
    //tick from enemy manger.
    public void Tick()
    {
        agent.enabled = true; // forever enables

        // The player counts as alive while the health bar fill is above 0. At 0 the dog plays its
        // death animation once.
        if (PlayerControl.Instance.GetComponent<PlayerHealth>().HealthBar.fillAmount > 0) //if player is alive
        {
            if (Target) //if target != null
            {
                // distance is the value from the last pathComplete call, so this turn uses the
                // previous tick's distance.
                if (distance < 10)
                    InstantlyTurn(agent.destination);

                agent.SetDestination(Target.transform.position); //attenating toward target
            }

            if (!AttackMode) //if not attack mos
            {
                if (pathComplete()) //if complete the last path between the failured paths
                {
                    // While following, the dog alternates targets. On reaching PlayerBack it
                    // retargets the player. On reaching the player while standing in front of them
                    // (dot > 0), it retargets PlayerBack so it walks round behind.
                    if (Target == PlayerBack) //comparing
                    {
                        Target = Player;
                    }
                    else
                    {
                        Vector3 targetDir = transform.position - Target.transform.position;
                        Vector3 forward = Target.transform.TransformDirection(Vector3.forward);
                        float dot = Vector3.Dot(forward, targetDir);

                        if (dot > 0)
                        {
                            Target = PlayerBack;
                        }
                    }
                    GetComponent<UnityEngine.Animation>().CrossFade("Idled");

                    if (TargetToPlayer)
                        TargetToPlayer = false;
                }
                else
                {
                    //if not then run or walk.
                    if (StateManager.Instance.Run || TargetToPlayer)
                    {
                        // Speeds as multiples of the agent speed: running at 7 units or more is
                        // 6x, closer is 2x. Returning after an attack is 2x. Walking at 7 or more
                        // is 4x, closer is 1x. With an agent speed of 3.5, that gives 21, 7, 7, 14
                        // and 3.5.
                        if (!TargetToPlayer)
                        {
                            if (distance >= 7)
                            {
                                agent.speed = DefaultSpeed * 6;
                            }
                            else
                            {
                                agent.speed = DefaultSpeed * 2;
                            }

                        }
                        else
                        {
                            agent.speed = DefaultSpeed * 2;
                        }
                        GetComponent<UnityEngine.Animation>().CrossFade("Run");
                    }
                    else
                    {
                        if (distance >= 7)
                        {
                            agent.speed = DefaultSpeed * 4;
                        }
                        else
                        {
                            agent.speed = DefaultSpeed;
                        }
                        GetComponent<UnityEngine.Animation>().CrossFade("Walk");
                    }


                }
            }
            else
            {
                //Attack then it follows the target. serching for target.
                if (pathComplete())
                {
                    // This runs on every tick while the dog is at the target. The writes to the
                    // target repeat each time, so only the flags keep the sound and the attack
                    // scheduling to one pass.
                    if (Target != null)
                    {
                        Target.GetComponent<CapsuleCollider>().enabled = false;

                        Target.GetComponent<CharacterStats>().DogAttacking = true;

                        Target.GetComponent<EnemyAI>().aiStates = EnemyAI.AIstates.alert;

                        if (OnlyOnceAttackFunc)
                        {
                            GetComponent<UnityEngine.Animation>().CrossFade("Attack");
                            BloodEffect.Play();
                        }

                        // Plays the bite sound once, then a second blood burst 1.8 s later.
                        // KillEnemy re-arms the flag.
                        if (OnlyOnceBiteSound)
                        {
                            BloodEffect.Play();
                            SoundEffectsHelper.Instance.EnemyDogBiteSoundEffect();
                            OnlyOnceBiteSound = false;
                            Invoke("BloodEffectFunc", 1.8f);
                        }

                        Target.GetComponent<Animator>().Play("DogBite");

                        if (GetComponent<UnityEngine.Animation>().IsPlaying("Attack") && OnlyOnceAttackFunc == true)
                        {
                            BloodEffect.Play();
                            // The kill happens after the Attack clip plus the Jump Attack clip,
                            // counted from this point.
                            Invoke("AttackFunc", GetComponent<UnityEngine.Animation>().GetClip("Attack").length);
                            OnlyOnceAttackFunc = false;
                        }
                    }
                    // Set so that, after the kill, the follow branch returns at 2x speed and
                    // clears the flag on arrival.
                    TargetToPlayer = true;
                }
                else
                {
                    if (Target)
                    {
                        agent.speed = AttackRunSpeed;

                        TargetToPlayer = true;

                        // The dog closes in to 1.5 units during an attack. KillEnemy restores the
                        // default stopping distance.
                        agent.stoppingDistance = 1.5f;

                        // Within 7 units the dog barks once, the enemy switches its target to the
                        // dog, and allies within 20 units are alerted.
                        if (Vector3.Distance(transform.position, Target.transform.position) < 7)
                        {
                            if (OnlyOnceBarkSound)
                            {
                                SoundEffectsHelper.Instance.DogBarkSoundEffect();
                                OnlyOnceBarkSound = false;
                            }


                            Target.GetComponent<EnemyAI>().target = this.transform.GetComponent<CharacterStats>(); //Tell the AI to attack me

                            Target.GetComponent<EnemyAI>().GetComponent<AlliesBehavior>().AlertEveryoneInsideRange(20f);

                        }

                        // Re-armed on every tick while approaching, so a target that moves away
                        // gets a fresh attack on the next arrival, and the one scheduled before is
                        // dropped.
                        OnlyOnceAttackFunc = true;
                        CancelInvoke("AttackFunc");
                        CancelInvoke("KillEnemy");

                        GetComponent<UnityEngine.Animation>().CrossFade("Run");
                    }
                    else
                    {
                        // The target is gone, so the attack (and a kill still scheduled for it) is
                        // dropped and the dog heads back to the player, with its stopping distance
                        // and sound flags reset for the next attack.
                        TargetToPlayer = true;
                        AttackMode = false;
                        Target = Player;
                        CancelInvoke("AttackFunc");
                        CancelInvoke("KillEnemy");
                        agent.stoppingDistance = DefaultStoppingDistance;
                        OnlyOnceBarkSound = true;
                        OnlyOnceBiteSound = true;
                    }

                }
            }
        }
        else //if player is dead
        {
            if (OnlyOnceDieAnimation)
            {
                this.GetComponent<UnityEngine.Animation>().Play("Death01");

                // After the death clip, DisableObj removes the Animation and CharacterStats
                // components.
                Invoke("DisableObj", GetComponent<UnityEngine.Animation>().GetClip("Death01").length);
                OnlyOnceDieAnimation = false;
            }
        }
    }

    private void BloodEffectFunc()
    {
        BloodEffect.Play();
    }
    private void DisableObj()
    {
        Destroy(this.GetComponent<UnityEngine.Animation>());
        Destroy(this.GetComponent<CharacterStats>());
    }

    //Changing rotations from the direction where it is facing
    private void InstantlyTurn(Vector3 destination)
    {
        // Under 0.1 units the direction is too short to aim along, so the rotation is left
        // unchanged.
        if ((destination - transform.position).magnitude < 0.1f)
            return;
        Vector3 direction = (destination - transform.position).normalized;
        Quaternion rotation = Quaternion.LookRotation(direction);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * AgentrotSpeed);
    }

    private void AttackFunc()
    {
        BloodEffect.Play();
        //Here is animation playing once 
        this.GetComponent<UnityEngine.Animation>().PlayQueued("Jump Attack", QueueMode.PlayNow);

        Invoke("KillEnemy", GetComponent<UnityEngine.Animation>().GetClip("Jump Attack").length);
    }

    //After animation complete attack function we should kill the enemy
    private void KillEnemy()
    {
        // The target may have been destroyed during the animation delay.
        if (Target)
        {
            if (PlayerAutoTargetSight.Instance.gameObject.activeInHierarchy)
            {
                // Clears the player's auto target when it is this enemy, so the camera stops
                // turning toward it.
                if (PlayerAutoTargetSight.Instance.AutoTargetObj == Target)
                {
                    PlayerAutoTargetSight.Instance.DisableAutoTarget();
                }
            }

            if (Target.transform.GetComponent<CharacterStats>())
            {
                if (Target.transform.GetComponent<CharacterStats>().MainObjective)
                {
                    Target.transform.GetComponentInChildren<PointCollision>().BulletHitObjective();
                }
            }


            // The target must carry a bl_MiniMapItem and an EnemyAI with an enManager.
            Target.GetComponent<bl_MiniMapItem>().DestroyItem(true);

            if (Target.GetComponent<CharacterStats>())
            {
                Target.GetComponent<CharacterStats>().health = 0;

            }

            // Drops the enemy from the dog's sight list and hides the attack button once no
            // targets remain.
            DogSigth.trackingTargets.Remove(Target.GetComponent<CharacterStats>());

            DogSigth.Instance.DogTarget = null;

            if (DogSigth.trackingTargets.Count <= 0)
            {
                DogSigth.Instance.DogAttackButton.gameObject.SetActive(false);
            }
            agent.stoppingDistance = DefaultStoppingDistance;

            if (Target.GetComponent<Animator>())
            {
                Target.GetComponent<Animator>().SetBool("Dead", true);
            }

            if (EnemyCount.Instance != null)
            {
                // The counter only counts down in KillAllEnemies mode. At 0 or below the objective
                // panel opens.
                if (EnemyCount.Instance.KillAllEnemies == true)
                {
                    EnemyCount.Instance.Counter -= 1;


                    if (EnemyCount.Instance.EnemyLeft)
                        EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString();

                    if (EnemyCount.Instance.Counter <= 0)
                    {
                        EnemyCount.Instance.ActiveObjectivePanel();
                    }
                }
            }

            // The enemy is removed from the manager's lists before KillCharacter runs.
            if (Target.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Contains(Target.transform.GetComponent<EnemyAI>()))
            {
                Target.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Remove(Target.transform.GetComponent<EnemyAI>());
            }

            if (Target.transform.GetComponent<EnemyAI>().enManager.toTick.Contains(Target.transform.GetComponent<EnemyAI>()))
            {
                Target.transform.GetComponent<EnemyAI>().enManager.toTick.Remove(Target.transform.GetComponent<EnemyAI>());
            }
            Target.transform.GetComponent<EnemyAI>().enManager.AllEnemies.Remove(Target.transform.GetComponent<EnemyAI>());

            Target.transform.GetComponent<CharacterStats>().KillCharacter();
            AttackMode = false;

            // Goes back to following the player and re-arms the sound flags for the next attack.
            Target = Player;
            OnlyOnceBarkSound = true;
            OnlyOnceBiteSound = true;
        }
    }

    //returns true when the agent has reached its destination and also updates the distance to the target
    private bool pathComplete()
    {
        if (Target)
        {
            distance = Vector3.Distance(transform.position, Target.transform.position); //Making a distance
            if (Vector3.Distance(agent.destination, agent.transform.position) <= agent.stoppingDistance)
            {
                if (!agent.hasPath || agent.velocity.sqrMagnitude == 0f)
                {
                    return true;
                }
            }

        }
        return false;
    }
}
