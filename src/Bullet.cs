/*
 * Moves a short-lived projectile along its local x-axis and applies each hit to whichever tagged
 * body part it strikes. Enemy parts lower GameManager.ins.Enemyhealt, add score and coins, and
 * spawn popups kept in temmp and temmp1. Player parts lower GameManager.ins.healt. Both sides swap
 * sprites to damaged frames, and on leg hits or killing hits in slow motion they free the sibling
 * rigidbodies so the figure collapses. Shared state lives in static GameManager and
 * EnemyController fields and the GameManager.ins singleton, which must be set before a bullet's
 * Start runs.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    /// <summary>
    /// Travel speed in world units per second along transform.right; at 2, the 0.75 second lifetime
    /// covers about 1.5 units.
    /// </summary>
    public float speed = 2f;
    private bool pcoin;
    void Start()
    {
        // If nothing is hit first, the bullet destroys itself after 0.75 seconds, which bounds how
        // far a miss can travel.
        Destroy(this.gameObject, 0.75f);
        // Each spawned bullet restarts the shared fire sound, so rapid fire replays it from the
        // beginning.
        GameManager.ins.fireaudio.Play();
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so each step is speed
        // times that interval; with speed 2 and a 0.02 s step the bullet moves 0.04 units per
        // physics tick. The transform is moved directly rather than through rigidbody velocity.
        transform.position += transform.right * Time.deltaTime * speed;
    
    }
    /// <summary>
    /// Dispatches on the tag of the struck collider, and that tag also decides whether the enemy or
    /// the player takes the damage.
    /// </summary>
    void OnCollisionEnter2D(Collision2D obj)
    {
        
        // Anything not tagged Respawn uses up the bullet. Destroy takes effect only at the end of
        // the frame, so the branch below still runs while this object is alive.
        if (obj.collider.tag != ("Respawn"))
        {
            Destroy(this.gameObject);
        }
        // Enemy leg hit: 2 damage, 2 score and 2 coins, and the part switches to Esprites[5] of
        // the current enemy's damage set.
        if (obj.collider.tag == ("left"))
        {
            
            // The None assignment is replaced at once, leaving the struck part frozen only in Y
            // position so it can still slide sideways and rotate.
            obj.collider.GetComponent<Rigidbody2D>().constraints=RigidbodyConstraints2D.None;
            obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
            obj.collider.GetComponent<SpriteRenderer>().sprite = GameManager.ins.Enimedamages[GameManager.currentenemy].Esprites[5];
            Instantiate(GameManager.ins.eblood, obj.transform.position, obj.transform.rotation);
            // Frees all six children of the part's parent, so the parent must have at least six
            // children or GetChild throws; children 3 and 4 are then pinned in Y again.
            for (int i = 0;i < 6; i++ )
            {
                obj.transform.parent.GetChild(i).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            }
            obj.transform.parent.GetChild(4).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
            obj.transform.parent.GetChild(3).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
            GameManager.ins.coincount = GameManager.ins.coincount + 2;
            // The coin total is written to PlayerPrefs under the coin key right after it changes.
            PlayerPrefs.SetInt("coin", GameManager.ins.coincount);
            // The coin and score popup instances are stored in GameManager's temmp and temmp1
            // lists rather than left unreferenced.
            GameManager.ins.temmp.Add(Instantiate(GameManager.ins.coin, obj.transform.position, Quaternion.identity));
            // Example: with Enemyhealt at 3, this hit leaves 1; a second limb hit brings it to -1,
            // which counts as a kill below only while slow motion is on.
            GameManager.ins.Enemyhealt = GameManager.ins.Enemyhealt - 2;
            GameManager.ins.hitaudio.GetComponent<AudioSource>().Play();
            GameManager.ins.score+=2;
            GameManager.ins.temmp1.Add(Instantiate(GameManager.ins.scoreimages[1], obj.transform.position, Quaternion.identity));
            // The limb is already loosened above, so a killing hit here only stops enemy shooting.
            if (GameManager.isSlomo && GameManager.ins.Enemyhealt<=0)
            {
                EnemyController.ishooting = false;
            }
            // A limb hit ends slow motion once its own kill check has run, unlike the others.
            GameManager.isSlomo = false;

        }
        else if (obj.collider.tag == ("right"))
        {
            
            // Mirrors the left-leg branch, with sprite Esprites[4].
            obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
            obj.collider.GetComponent<SpriteRenderer>().sprite = GameManager.ins.Enimedamages[GameManager.currentenemy].Esprites[4];
            Instantiate(GameManager.ins.eblood, obj.transform.position,obj.transform.rotation);
            GameManager.ins.hitaudio.GetComponent<AudioSource>().Play();
            for (int i = 0; i < 6; i++)
            {
                obj.transform.parent.GetChild(i).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            }
            obj.transform.parent.GetChild(4).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
            obj.transform.parent.GetChild(3).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
            GameManager.ins.coincount = GameManager.ins.coincount + 2;
            GameManager.ins.temmp.Add(Instantiate(GameManager.ins.coin, obj.transform.position, Quaternion.identity));
            GameManager.ins.Enemyhealt = GameManager.ins.Enemyhealt - 2;
            GameManager.ins.score+=2;
            GameManager.ins.temmp1.Add(Instantiate(GameManager.ins.scoreimages[1], obj.transform.position, Quaternion.identity));
            // On a slow-motion kill, the struck part and its siblings get the same constraint
            // reset again, so the final state matches the non-kill path.
            if (GameManager.isSlomo && GameManager.ins.Enemyhealt<=0)
            {

                EnemyController.ishooting = false;
                obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
                obj.collider.GetComponent<SpriteRenderer>().sprite = GameManager.ins.Enimedamages[GameManager.currentenemy].Esprites[4];
                for (int i = 0; i < 6; i++)
                {
                    obj.transform.parent.GetChild(i).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                }
                obj.transform.parent.GetChild(4).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
                obj.transform.parent.GetChild(3).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
               
            }
            // As with the left leg, slow motion ends here whether or not the hit killed.
            GameManager.isSlomo = false;
        }
        else if (obj.collider.tag == ("arm"))
        {

            // Arm hit: 2 damage, 2 score and 2 coins, and sprite Esprites[3]. Unlike the legs, the
            // figure is loosened only on a slow-motion kill, and slow motion is left running.
            obj.collider.GetComponent<SpriteRenderer>().sprite = GameManager.ins.Enimedamages[GameManager.currentenemy].Esprites[3];
            Instantiate(GameManager.ins.eblood, obj.transform.position, obj.transform.rotation);
            GameManager.ins.hitaudio.GetComponent<AudioSource>().Play();
            GameManager.ins.Enemyhealt = GameManager.ins.Enemyhealt - 2;
            GameManager.ins.coincount = GameManager.ins.coincount + 2;
            GameManager.ins.temmp.Add(Instantiate(GameManager.ins.coin, obj.transform.position, Quaternion.identity));
            PlayerPrefs.SetInt("coin", GameManager.ins.coincount);
            GameManager.ins.score+=2;
            GameManager.ins.temmp1.Add(Instantiate(GameManager.ins.scoreimages[1], obj.transform.position, Quaternion.identity));
            if (GameManager.isSlomo && GameManager.ins.Enemyhealt<=0)
            {
                EnemyController.ishooting = false;
                // Only a killing hit frees the arm and its siblings, giving the same collapse as a
                // leg hit.
                obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
                for (int i = 0; i < 6; i++)
                {
                    obj.transform.parent.GetChild(i).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                }
                obj.transform.parent.GetChild(4).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
                obj.transform.parent.GetChild(3).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
            }
        }
        else if (obj.collider.tag == ("body"))
        {

            for (int i = 0; i < 6; i++)
            {
                obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
            }
            
            // A body hit costs 5 health and gives 5 score, but like the limbs it gives only 2
            // coins.
            GameManager.ins.Enemyhealt = GameManager.ins.Enemyhealt - 5;
            GameManager.ins.hitaudio.GetComponent<AudioSource>().Play();
            GameManager.ins.coincount = GameManager.ins.coincount + 2;
            PlayerPrefs.SetInt("coin", GameManager.ins.coincount);
            GameManager.ins.score += 5;
            // The popup index goes with the points: index 4 for this 5-point hit, index 1 for
            // 2-point hits and index 9 for the 10-point head hit.
            GameManager.ins.temmp1.Add(Instantiate(GameManager.ins.scoreimages[4], obj.transform.position, Quaternion.identity));
            GameManager.ins.temmp.Add(Instantiate(GameManager.ins.coin, obj.transform.position, Quaternion.identity));
            // Eischest is shared by the body and head branches. The first hit of either kind sets
            // child 5 to a first-hit frame (Esprites[1] here, Esprites[0] for the head), and every
            // later hit shows Esprites[6]. Nothing in this class resets it.
            if (GameManager.Eischest == false)
                {
                             obj.transform.parent.GetChild(5).GetComponent<SpriteRenderer>().sprite = GameManager.ins.Enimedamages[GameManager.currentenemy].Esprites[1];
                             GameManager.Eischest = true;
                }
                else
                {
                    obj.transform.parent.GetChild(5).GetComponent<SpriteRenderer>().sprite = GameManager.ins.Enimedamages[GameManager.currentenemy].Esprites[6];
                }
            
            
            // The blood is offset by (0.5, 0.5) from the part's origin and is not parented, so it
            // stays where the hit happened.
            Instantiate(GameManager.ins.eblood, obj.transform.position + new Vector3(0.5f, 0.5f, 0f), obj.transform.rotation);
         
            if (GameManager.isSlomo && GameManager.ins.Enemyhealt <= 0)
            {
                EnemyController.ishooting = false;
                obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
                for (int i = 0; i < 6; i++)
                {
                    obj.transform.parent.GetChild(i).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                }
                obj.transform.parent.GetChild(4).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
                obj.transform.parent.GetChild(3).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
            }
        }
        else if (obj.collider.tag == ("head"))
        {
            // Head hit: 10 damage and 10 score, the largest values here, plus one more on the
            // headshot count.
            GameManager.ins.coincount = GameManager.ins.coincount + 2;
            PlayerPrefs.SetInt("coin", GameManager.ins.coincount);
            GameManager.ins.Enemyhealt = GameManager.ins.Enemyhealt - 10;
            GameManager.ins.headshot++;
            GameManager.ins.score += 10;
            GameManager.ins.temmp1.Add(Instantiate(GameManager.ins.scoreimages[9], obj.transform.position, Quaternion.identity));
            // Completion fires only when the count is exactly 3 and the score has reached
            // Menu.xscore by then. Later headshots never retry, because the count is past 3.
            // Example: score 30 before the third headshot, plus 10, gives 40, which completes when
            // xscore is 40.
            if (GameManager.ins.headshot==3)
            {
                if (GameManager.ins.score>=Menu.xscore)
                {
                    print(GameManager.ins.headshot);
                    GameManager.ins.complete();
                    // isCompleted is set after complete() returns, so code inside complete() still
                    // sees the earlier value.
                    GameManager.ins.isCompleted = true;
                }
            }
            if (GameManager.Eischest == false)
            {

                obj.transform.parent.GetChild(5).GetComponent<SpriteRenderer>().sprite = GameManager.ins.Enimedamages[GameManager.currentenemy].Esprites[0];
                GameManager.Eischest = true;
            }
            else
            {
                 obj.transform.parent.GetChild(5).GetComponent<SpriteRenderer>().sprite = GameManager.ins.Enimedamages[GameManager.currentenemy].Esprites[6];

            }
            print(GameManager.ins.headshot);
            // The head blood is offset by (0.5, 0.2), lower than the body's.
            Instantiate(GameManager.ins.eblood, obj.transform.position + new Vector3(0.5f, 0.2f, 0f), obj.transform.rotation);
            if (GameManager.isSlomo && GameManager.ins.Enemyhealt <= 0)
            {
                EnemyController.ishooting = false;
                for (int i = 0; i < 6; i++)
                {
                    obj.transform.parent.GetChild(i).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                }
                obj.transform.parent.GetChild(4).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
                obj.transform.parent.GetChild(3).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
            }
            
        }
        else if(obj.collider.tag==("gune"))
        {
            // Enemy gun hit: the gun's first child gets a new Rigidbody2D so it falls under
            // physics, and the gun itself is unconstrained. The enemy stops shooting and the
            // player gains 1 point with no health change. The gun must have at least one child.
            obj.transform.GetChild(0).gameObject.AddComponent<Rigidbody2D>();
            print("asdasdasdasdasdasd");
            obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            EnemyController.ishooting = false;
            GameManager.ins.score++;
            GameManager.ins.temmp1.Add(Instantiate(GameManager.ins.scoreimages[0], obj.transform.position, Quaternion.identity));
        }
        else if (obj.collider.tag == ("ehips"))
        {
            // Enemy hip hit: 5 damage and 5 score with popup index 2, no coins, and sprite
            // Esprites[2].
            GameManager.ins.hitaudio.GetComponent<AudioSource>().Play();
            obj.collider.GetComponent<SpriteRenderer>().sprite = GameManager.ins.Enimedamages[GameManager.currentenemy].Esprites[2];
            Instantiate(GameManager.ins.eblood, obj.transform.position, obj.transform.rotation);
            GameManager.ins.Enemyhealt = GameManager.ins.Enemyhealt - 5;
            GameManager.ins.score+=5;
            GameManager.ins.temmp1.Add(Instantiate(GameManager.ins.scoreimages[2], obj.transform.position, Quaternion.identity));
            if (GameManager.isSlomo && GameManager.ins.Enemyhealt<=0)
            {
                EnemyController.ishooting = false;
                obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
                for (int i = 0; i < 6; i++)
                {
                    obj.transform.parent.GetChild(i).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                }
                obj.transform.parent.GetChild(4).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
                obj.transform.parent.GetChild(3).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
            }
        }
        else if(obj.collider.tag==("lefte"))
        {
            // Player hits lower healt and set player sprites from playerdamages indexed by
            // Menu.currentplayer; they never add score or coins.
            GameManager.ins.isdown = true;
            // armblood is parented to the leg's parent so it follows the collapsing figure; the
            // -0.1 z offset puts it at a different depth from the part.
            GameObject b = Instantiate(GameManager.ins.armblood, obj.transform.position+new Vector3(0f,0f,-0.1f), obj.transform.rotation);
            b.transform.parent = obj.transform.parent;
            // Player leg hits free the part and all six siblings without re-pinning any in Y,
            // unlike the enemy collapse.
            obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            for (int i = 0; i < 6; i++)
            {
                obj.transform.parent.GetChild(i).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            }
            // Each leg hit costs 15 health; for example, two hits starting from 100 leave 70.
            GameManager.ins.healt = GameManager.ins.healt - 15;
            obj.collider.GetComponent<SpriteRenderer>().sprite = GameManager.ins.playerdamages[Menu.currentplayer].sprites[4];
            GameManager.ins.hitaudio.GetComponent<AudioSource>().Play();
           
        }
        else if(obj.collider.tag==("righte"))
        {
                // Mirrors the left leg, but adds no blood effect and uses sprites[5].
                GameManager.ins.isdown = true;
                obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                for (int i = 0; i < 6; i++)
                {
                    obj.transform.parent.GetChild(i).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                }
                GameManager.ins.healt = GameManager.ins.healt - 15;
                GameManager.ins.hitaudio.GetComponent<AudioSource>().Play();
                obj.collider.GetComponent<SpriteRenderer>().sprite = GameManager.ins.playerdamages[Menu.currentplayer].sprites[5];
        }
        else if(obj.collider.tag==("arme"))
        {

            // A player arm hit only swaps to sprites[3] and costs 10 health; the figure is not
            // loosened.
            obj.collider.GetComponent<SpriteRenderer>().sprite = GameManager.ins.playerdamages[Menu.currentplayer].sprites[3];
            GameManager.ins.hitaudio.GetComponent<AudioSource>().Play();
      
            GameManager.ins.healt = GameManager.ins.healt - 10;
        }
        else if(obj.collider.tag==("gun"))
        {
            // Player gun hit: costs 10 health, the gun's child gets physics, and shooting stops
            // through GameManager.ishooting rather than the enemy's flag.
            GameManager.ins.healt = GameManager.ins.healt - 10;
            obj.transform.GetChild(0).gameObject.AddComponent<Rigidbody2D>();
            obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            GameManager.ishooting = false;
           

        }
        else if (obj.collider.tag == ("bodie"))
        {
            // A chest hit is the heaviest player hit, at 35 health.
            GameManager.ins.hitaudio.GetComponent<AudioSource>().Play();
            obj.collider.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            GameManager.ins.healtimage.GetComponent<UnityEngine.UI.Image>().fillAmount = GameManager.ins.healt - 5;
            GameManager.ins.healt = GameManager.ins.healt -35;
            // ischest records whether the chest was already hit. The first hit shows sprites[0]
            // and parents faceblood to the figure; later hits show sprites[1] and leave the blood
            // unparented.
            if (!GameManager.ischest)
            {
                obj.collider.GetComponent<SpriteRenderer>().sprite = GameManager.ins.playerdamages[Menu.currentplayer].sprites[0];
                GameObject b = Instantiate(GameManager.ins.faceblood, obj.transform.position + new Vector3(0f, 0f, -0.1f), obj.transform.rotation);
                b.transform.parent = obj.transform.parent;
            }
            else
            {
                obj.collider.GetComponent<SpriteRenderer>().sprite = GameManager.ins.playerdamages[Menu.currentplayer].sprites[1];
                Instantiate(GameManager.ins.faceblood, obj.transform.position + new Vector3(0f, 0f, -0.1f), obj.transform.rotation);
            }
            GameManager.ischest = true;
        }
        else if(obj.collider.tag==("hips"))
        {
            // A hip hit costs 20 health and only swaps to sprites[2].
            obj.collider.GetComponent<SpriteRenderer>().sprite = GameManager.ins.playerdamages[Menu.currentplayer].sprites[2];
            GameManager.ins.healt = GameManager.ins.healt -20;
            GameManager.ins.hitaudio.GetComponent<AudioSource>().Play();

        }
    }
}
