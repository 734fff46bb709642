/*
 * Runs a scripted tutorial as a single coroutine, started from Start, that walks the player
 * through the game's controls and rules. Each step sets a caption and its screen rectangle, which
 * OnGUI draws every GUI event, and fades it in and out with iTween value tweens that report back
 * through UpdateAlpha. Between captions it spawns example atoms and either polls their charge or
 * waits until no object named "atom" is left before moving on. It drives other scripts through
 * their instance methods and through shared static fields on Aim, Countdown and Stats, and finally
 * loads the main menu scene.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Needs scene objects named SpawnPoint, StartUp, HUD_L, HUD_R and Camera, each carrying the
/// component that Awake fetches from it.
/// </summary>
public class TutorialManager : MonoBehaviour {

    //references
    public int mainMenuLevelIndex;
    /// <summary>
    /// Atom prefabs: atom1 to atom3 are shown going from maximum to minimum charge, atom4 to atom6
    /// from minimum to maximum, and several of them are reused in the merge exercises.
    /// </summary>
    public Rigidbody atom1;
    public Rigidbody atom2;
    public Rigidbody atom3;
    public Rigidbody atom4;
    public Rigidbody atom5;
    public Rigidbody atom6;
    /// <summary>
    /// Spawn transforms for example atoms; position1 holds the single-atom lessons, the others hold
    /// the pairs and the three-atom trial.
    /// </summary>
    public Transform position1;
    public Transform position2;
    public Transform position3;
    public Transform position4;
    public Transform position5;
    public Transform position6;
    /// <summary>
    /// Prefab cloned as a child named "particles" under every spawned atom; Tutorial looks it up by
    /// that name to redraw the charge display.
    /// </summary>
    public Transform particles;
    /// <summary>
    /// Parent of every atom this script spawns.
    /// </summary>
    public Transform center;

    /// <summary>
    /// Filled in Awake by looking up fixed scene object names.
    /// </summary>
    LevelStart levelStart;
    InGameSpawn inGameSpawn;
    StartUp startUp;
    Countdown countdown;
    LeftHUD leftHUD;
    RightHUD rightHUD;
    Aim aim;

    //settings
    public float fadeInTime;
    public float fadeOutTime;
    /// <summary>
    /// Set to 3 seconds in Awake and used as the delay in StartAim.
    /// </summary>
    float aimStartTime;
    float countdownStart;
    public GUIStyle textStyle;

    //other
    string textString;
    /// <summary>
    /// Opacity of the caption, written only by UpdateAlpha while a fade tween runs.
    /// </summary>
    float alpha;
    Rect textPos;
    /// <summary>
    /// Handle to the most recent atom created by PlaceAtom; each call overwrites it, so earlier
    /// atoms are no longer reachable through this field.
    /// </summary>
    Rigidbody exampleAtom1;
    /// <summary>
    /// Most recent atom from PlaceAtom2, used as the second atom of a pair and in the trial.
    /// </summary>
    Rigidbody exampleAtom2;
    /// <summary>
    /// Atom from PlaceAtom3, used only in the three-atom trial.
    /// </summary>
    Rigidbody exampleAtom3;

    /// <summary>
    /// Runs before Start, so every reference is set before Start calls startUp. GameObject.Find
    /// returns null for a missing or inactive name, and the chained GetComponent call would then
    /// throw.
    /// </summary>
    void Awake() {

        //references
        levelStart = GameObject.Find("SpawnPoint").GetComponent<LevelStart>();
        inGameSpawn = GameObject.Find("SpawnPoint").GetComponent<InGameSpawn>();
        startUp = GameObject.Find("StartUp").GetComponent<StartUp>();
        leftHUD = GameObject.Find("HUD_L").GetComponent<LeftHUD>();
        rightHUD = GameObject.Find("HUD_R").GetComponent<RightHUD>();
        aim = GameObject.Find("Camera").GetComponent<Aim>();

        //settings
        aimStartTime = 3f;

        //prepare
        Screen.showCursor = false;
        Screen.lockCursor = true;
    }

    /// <summary>
    /// Start follows every Awake, so startUp is set by the time it is used here.
    /// </summary>
    void Start() {
        // Seeds the shared score with 1000000; the captions later present this number as both
        // energy and score, and firing lowers it.
        Stats.score = 1000000;
        startUp.StartFadeIn();
        // The whole tutorial is one coroutine on this component; disabling or destroying this
        // object stops it wherever it is.
        StartCoroutine(Tutorial());
    }

    /// <summary>
    /// Draws the current caption; the label is drawn even when alpha is 0 and so only becomes
    /// visible while a fade is running or complete.
    /// </summary>
    void OnGUI() {
        // A time scale of 0 hides the caption entirely, for example while play is frozen.
        if (Time.timeScale == 0f) {
            return;
        }

        // GUI.color tints every GUI call that follows in this pass; only the alpha channel
        // changes, so the text keeps its style colour.
        GUI.color = new Color(1f, 1f, 1f, alpha);
        GUI.Label(textPos, textString, textStyle);
    }

    //start courutines
    void FadeIn() {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", fadeInTime, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAlpha"));
    }

    /// <summary>
    /// Mirror of FadeIn, running alpha from 1 to 0 over fadeOutTime.
    /// </summary>
    void FadeOut() {
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", fadeOutTime, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAlpha"));
    }

    /// <summary>
    /// Target of the "onupdate" string in both tweens; iTween finds it by name, so renaming it
    /// would stop the fades without a compile error.
    /// </summary>
    void UpdateAlpha(float i) {
        alpha = i;
    }

    /// <summary>
    /// Enables aiming after aimStartTime seconds, first resetting Aim.currentPoint to zero;
    /// Tutorial performs the same pair of assignments inline.
    /// </summary>
    IEnumerator StartAim() {
        yield return new WaitForSeconds(aimStartTime);
        Aim.currentPoint = Vector2.zero;
        Aim.canAim = true;
    }

    /// <summary>
    /// Waits countdownStart seconds and then sets the shared flag that lets Countdown run.
    /// </summary>
    IEnumerator StartCount() {
        yield return new WaitForSeconds(countdownStart);
        Countdown.canCount = true;
    }

    //place atom
    void PlaceAtom(Rigidbody atom, Transform spawnPoint) {

        //load in atom
        exampleAtom1 = Object.Instantiate(atom, spawnPoint.position, spawnPoint.rotation) as Rigidbody;
        // The merge steps wait until GameObject.Find("atom") finds nothing, so every spawned atom
        // must carry exactly this name; any other active object named "atom" would keep those
        // loops waiting.
        exampleAtom1.name = "atom";
        // Parenting under center makes the atom move with that transform.
        exampleAtom1.transform.parent = center;
        // The particle clone starts at the same pose as the atom, so after parenting it sits at
        // the atom's origin.
        Transform particleManager = Object.Instantiate(particles, spawnPoint.position, spawnPoint.rotation) as Transform;
        particleManager.name = "particles";
        // As a child, the particle object is destroyed together with the atom and can be reached
        // with transform.Find("particles").
        particleManager.transform.parent = exampleAtom1.transform;
    }

    /// <summary>
    /// Same as PlaceAtom but stores the atom in exampleAtom2, so two atoms can be tracked at once.
    /// </summary>
    void PlaceAtom2(Rigidbody atom, Transform spawnPoint) {

        //load in atom
        exampleAtom2 = Object.Instantiate(atom, spawnPoint.position, spawnPoint.rotation) as Rigidbody;
        exampleAtom2.name = "atom";
        exampleAtom2.transform.parent = center;
        Transform particleManager = Object.Instantiate(particles, spawnPoint.position, spawnPoint.rotation) as Transform;
        particleManager.name = "particles";
        particleManager.transform.parent = exampleAtom2.transform;
    }

    /// <summary>
    /// Same as PlaceAtom but stores the atom in exampleAtom3, used only for the three-atom trial.
    /// </summary>
    void PlaceAtom3(Rigidbody atom, Transform spawnPoint) {

        //load in atom
        exampleAtom3 = Object.Instantiate(atom, spawnPoint.position, spawnPoint.rotation) as Rigidbody;
        exampleAtom3.name = "atom";
        exampleAtom3.transform.parent = center;
        Transform particleManager = Object.Instantiate(particles, spawnPoint.position, spawnPoint.rotation) as Transform;
        particleManager.name = "particles";
        particleManager.transform.parent = exampleAtom3.transform;
    }

    /// <summary>
    /// Loads the main menu scene by build index, which ends this scene and the coroutine with it.
    /// </summary>
    void BackToMenu() {
        Application.LoadLevel(mainMenuLevelIndex);
    }

    /// <summary>
    /// Each caption step follows the same pattern: wait, set the text and rectangle, FadeIn, wait
    /// while it shows, FadeOut. The wait before a step covers the previous fade-out, so each
    /// caption's time on screen is the wait between its FadeIn and FadeOut. Some steps instead wait
    /// on player actions, polling every fixed update.
    /// </summary>
    IEnumerator Tutorial() {

        yield return new WaitForSeconds(2f);
        textString = "Welcome to Solin";
        // Rectangles are centred horizontally by taking half their width off the screen centre and
        // sit 50 pixels above the vertical centre. On a 1280 by 720 screen this one becomes (540,
        // 310, 200, 30); integer division means a 1279-wide screen gives a centre of 639.
        textPos = new Rect((Screen.width / 2) - 100, (Screen.height / 2) - 50, 200, 30);
        FadeIn();
        yield return new WaitForSeconds(3f);
        FadeOut();

        yield return new WaitForSeconds(2f);
        textString = "You can move with the WASD keys";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 30);
        FadeIn();
        yield return new WaitForSeconds(3.5f);
        FadeOut();

        yield return new WaitForSeconds(1f);
        textString = "You have a few seconds to get comfortable with controlling your movement";
        // Longer captions get a taller rectangle, 40 to 60 pixels, so the text style has room to
        // wrap onto further lines.
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 50);
        FadeIn();
        yield return new WaitForSeconds(4f);
        FadeOut();

        // The 10 second gap gives the player free time to practise moving before aiming is
        // introduced.
        yield return new WaitForSeconds(10f);
        textString = "You can aim with your mouse";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 30);
        FadeIn();
        yield return new WaitForSeconds(3.5f);
        FadeOut();
        // Aim is recentred to zero before being enabled so it starts from the middle and not from
        // a leftover point.
        Aim.currentPoint = Vector2.zero;
        Aim.canAim = true;

        yield return new WaitForSeconds(5f);
        textString = "You can fire a proton with the left mouse button and an electron with the right";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 50);
        FadeIn();
        yield return new WaitForSeconds(4.5f);
        FadeOut();

        yield return new WaitForSeconds(10f);
        textString = "You will notice that the guns take some time to recharge";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(3.5f);
        FadeOut();

        yield return new WaitForSeconds(10f);
        textString = "It's time to introduce you to your HUD";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(3.5f);
        FadeOut();
        // Brings the HUD in: StartUp fades the GUI in while both side panels rotate in.
        startUp.GUIFadeIn();
        leftHUD.InRotate();
        rightHUD.InRotate();

        yield return new WaitForSeconds(2f);
        textString = "In the top right corner you see your current energy";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(4f);
        FadeOut();

        yield return new WaitForSeconds(2f);
        textString = "You will see your energy level getting lower as you fire the main guns";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 50);
        FadeIn();
        yield return new WaitForSeconds(4f);
        FadeOut();

        yield return new WaitForSeconds(2f);
        textString = "This number also represents your score, so you should make your shots count";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 50);
        FadeIn();
        yield return new WaitForSeconds(4.5f);
        FadeOut();

        yield return new WaitForSeconds(2f);
        textString = "Before we go on, you should get to know your targets";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(3.5f);
        FadeOut();
        // Hides the HUD and turns aiming off again so the player watches the first example atom
        // without shooting.
        startUp.GUIFadeOut();
        leftHUD.OutRotate();
        rightHUD.OutRotate();
        Aim.canAim = false;
        aim.OutCenter();

        // The atom is spawned and then the coroutine waits for the end of the frame, so the charge
        // is overwritten in the same frame the atom was created. That value is then pushed to the
        // particle display, since changing charge alone does not redraw it here.
        PlaceAtom(atom1, position1);
        yield return new WaitForEndOfFrame();
        // Starts the first atom at its maximum charge.
        exampleAtom1.GetComponent<Atom>().charge = exampleAtom1.GetComponent<Atom>().chargeMaximum;
        // ParticleRenderRefresh takes the atom's minimum and the new charge, so the circles match
        // the value just set.
        exampleAtom1.transform.Find("particles").GetComponent<Particles>().ParticleRenderRefresh(exampleAtom1.GetComponent<Atom>().chargeMinimum, exampleAtom1.GetComponent<Atom>().charge);

        yield return new WaitForSeconds(2f);
        textString = "You will find an atom somewhere around the sun";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(4f);
        FadeOut();

        yield return new WaitForSeconds(7f);
        textString = "Blue atoms can carry a positive charge while yellow atoms can have a negative one";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 50);
        FadeIn();
        yield return new WaitForSeconds(8f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "The circles show the current charge of the atoms";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(4f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "A light colored circle is a single charge";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(4f);
        FadeOut();

        yield return new WaitForSeconds(2f);
        textString = "A dark colored circle is a double charge";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(4f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "You can change the charge of an atom by hitting it with a proton or electron";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 50);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(2f);
        textString = "All atoms have a minimum and maximum charge they can have";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "This one for example can have a minimum of 1 and a maximum of 4";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "Try loading it to the maximum with electron shots";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();
        // The HUD and aiming come back only after the last charge caption, so the player can act
        // on the instruction.
        startUp.GUIFadeIn();
        leftHUD.InRotate();
        rightHUD.InRotate();
        Aim.currentPoint = Vector2.zero;
        Aim.canAim = true;

        // Polls once per fixed update until the charge exactly equals chargeMinimum, then destroys
        // the atom itself; the step cannot end until that exact value is reached.
        while (true) {
            yield return new WaitForFixedUpdate();
            if (exampleAtom1.GetComponent<Atom>().charge == exampleAtom1.GetComponent<Atom>().chargeMinimum) {
                Object.Destroy(exampleAtom1.gameObject);
                break;
            }
        }

        textString = "Well done";
        textPos = new Rect((Screen.width / 2) - 150, (Screen.height / 2) - 50, 300, 30);
        FadeIn();
        yield return new WaitForSeconds(2f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "There are 5 other types";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(3.5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "Repeat the same procedure and try to memorize the minimum and maximum limits";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 50);
        FadeIn();
        yield return new WaitForSeconds(8f);
        FadeOut();

        // atom2 and atom3 repeat the first exercise at position1, starting at maximum and
        // finishing at minimum.
        PlaceAtom(atom2, position1);
        yield return new WaitForEndOfFrame();
        exampleAtom1.GetComponent<Atom>().charge = exampleAtom1.GetComponent<Atom>().chargeMaximum;
        exampleAtom1.transform.Find("particles").GetComponent<Particles>().ParticleRenderRefresh(exampleAtom1.GetComponent<Atom>().chargeMinimum, exampleAtom1.GetComponent<Atom>().charge);
        while (true) {
            yield return new WaitForFixedUpdate();
            if (exampleAtom1.GetComponent<Atom>().charge == exampleAtom1.GetComponent<Atom>().chargeMinimum) {
                Object.Destroy(exampleAtom1.gameObject);
                break;
            }
        }
        textString = "Well done";
        textPos = new Rect((Screen.width / 2) - 150, (Screen.height / 2) - 50, 300, 30);
        FadeIn();
        yield return new WaitForSeconds(2f);
        FadeOut();

        PlaceAtom(atom3, position1);
        yield return new WaitForEndOfFrame();
        exampleAtom1.GetComponent<Atom>().charge = exampleAtom1.GetComponent<Atom>().chargeMaximum;
        exampleAtom1.transform.Find("particles").GetComponent<Particles>().ParticleRenderRefresh(exampleAtom1.GetComponent<Atom>().chargeMinimum, exampleAtom1.GetComponent<Atom>().charge);
        while (true) {
            yield return new WaitForFixedUpdate();
            if (exampleAtom1.GetComponent<Atom>().charge == exampleAtom1.GetComponent<Atom>().chargeMinimum) {
                Object.Destroy(exampleAtom1.gameObject);
                break;
            }
        }
        textString = "Well done";
        textPos = new Rect((Screen.width / 2) - 150, (Screen.height / 2) - 50, 300, 30);
        FadeIn();
        yield return new WaitForSeconds(2f);
        FadeOut();

        // atom4 to atom6 reverse the exercise: they start at chargeMinimum and the loop waits for
        // chargeMaximum.
        PlaceAtom(atom4, position1);
        yield return new WaitForEndOfFrame();
        exampleAtom1.GetComponent<Atom>().charge = exampleAtom1.GetComponent<Atom>().chargeMinimum;
        exampleAtom1.transform.Find("particles").GetComponent<Particles>().ParticleRenderRefresh(exampleAtom1.GetComponent<Atom>().chargeMinimum, exampleAtom1.GetComponent<Atom>().charge);
        while (true) {
            yield return new WaitForFixedUpdate();
            if (exampleAtom1.GetComponent<Atom>().charge == exampleAtom1.GetComponent<Atom>().chargeMaximum) {
                Object.Destroy(exampleAtom1.gameObject);
                break;
            }
        }
        textString = "Well done";
        textPos = new Rect((Screen.width / 2) - 150, (Screen.height / 2) - 50, 300, 30);
        FadeIn();
        yield return new WaitForSeconds(2f);
        FadeOut();

        PlaceAtom(atom5, position1);
        yield return new WaitForEndOfFrame();
        exampleAtom1.GetComponent<Atom>().charge = exampleAtom1.GetComponent<Atom>().chargeMinimum;
        exampleAtom1.transform.Find("particles").GetComponent<Particles>().ParticleRenderRefresh(exampleAtom1.GetComponent<Atom>().chargeMinimum, exampleAtom1.GetComponent<Atom>().charge);
        while (true) {
            yield return new WaitForFixedUpdate();
            if (exampleAtom1.GetComponent<Atom>().charge == exampleAtom1.GetComponent<Atom>().chargeMaximum) {
                Object.Destroy(exampleAtom1.gameObject);
                break;
            }
        }
        textString = "Well done";
        textPos = new Rect((Screen.width / 2) - 150, (Screen.height / 2) - 50, 300, 30);
        FadeIn();
        yield return new WaitForSeconds(2f);
        FadeOut();

        PlaceAtom(atom6, position1);
        yield return new WaitForEndOfFrame();
        exampleAtom1.GetComponent<Atom>().charge = exampleAtom1.GetComponent<Atom>().chargeMinimum;
        exampleAtom1.transform.Find("particles").GetComponent<Particles>().ParticleRenderRefresh(exampleAtom1.GetComponent<Atom>().chargeMinimum, exampleAtom1.GetComponent<Atom>().charge);
        while (true) {
            yield return new WaitForFixedUpdate();
            if (exampleAtom1.GetComponent<Atom>().charge == exampleAtom1.GetComponent<Atom>().chargeMaximum) {
                Object.Destroy(exampleAtom1.gameObject);
                break;
            }
        }
        textString = "Well done";
        textPos = new Rect((Screen.width / 2) - 150, (Screen.height / 2) - 50, 300, 30);
        FadeIn();
        yield return new WaitForSeconds(2f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        // The rule in this caption is applied by the atoms themselves; this script only waits for
        // its effect.
        textString = "If the charges of two atoms add up to 0 after you hit one, the atoms will merge";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 50);
        FadeIn();
        yield return new WaitForSeconds(8f);
        FadeOut();

        // Both atoms keep their prefab charges, since nothing overrides them in this step.
        PlaceAtom(atom2, position2);
        PlaceAtom2(atom6, position4);
        yield return new WaitForSeconds(3f);
        textString = "Try making these two merge";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 30);
        FadeIn();
        yield return new WaitForSeconds(3.5f);
        FadeOut();

        // Ends once GameObject.Find("atom") returns null, meaning no active object named "atom" is
        // left; merging must remove or rename both atoms before the tutorial moves on.
        while (true) {
            yield return new WaitForFixedUpdate();
            GameObject atom = GameObject.Find("atom");
            if (atom == null) {
                break;
            }
        }
        textString = "Well done";
        textPos = new Rect((Screen.width / 2) - 150, (Screen.height / 2) - 50, 300, 30);
        FadeIn();
        yield return new WaitForSeconds(2f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "You might have noticed how your score increased when the 2 atoms merged";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 50);
        FadeIn();
        yield return new WaitForSeconds(8f);
        FadeOut();

        // Same merge exercise with atom5 as the second atom.
        PlaceAtom(atom2, position2);
        PlaceAtom2(atom5, position4);
        yield return new WaitForSeconds(3f);
        textString = "Try again with different atoms";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 30);
        FadeIn();
        yield return new WaitForSeconds(4f);
        FadeOut();

        // Unlike the first merge, no "Well done" follows; the next caption starts 3 seconds after
        // the atoms are gone.
        while (true) {
            yield return new WaitForFixedUpdate();
            GameObject atom = GameObject.Find("atom");
            if (atom == null) {
                break;
            }
        }
        yield return new WaitForSeconds(3f);
        textString = "The score you get depends on the charge of the atoms at the moment they merge";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 50);
        FadeIn();
        yield return new WaitForSeconds(7f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "You should know however that the atoms become unstable the moment they start attracting each other to merge";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 60);
        FadeIn();
        yield return new WaitForSeconds(9f);
        FadeOut();

        // The atoms start at position3 and position6, and the caption about charge loss runs while
        // they can still be merged.
        PlaceAtom(atom2, position3);
        PlaceAtom2(atom5, position6);
        yield return new WaitForSeconds(3f);
        textString = "This means that they start loosing their charges over time";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(6f);
        FadeOut();

        // Waits for this pair to be gone in the same way as the earlier merges.
        while (true) {
            yield return new WaitForFixedUpdate();
            GameObject atom = GameObject.Find("atom");
            if (atom == null) {
                break;
            }
        }

        yield return new WaitForSeconds(3f);
        textString = "Now let's get back to your HUD";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(4f);
        FadeOut();


        yield return new WaitForSeconds(3f);
        textString = "The bar under your score shows the energy level of your secondary gun";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(6f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "You can increase this energy by making atoms merge with their maximum charge";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 50);
        FadeIn();
        yield return new WaitForSeconds(7f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "The bar will turn vellow when the secondary gun is loaded";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "You can switch to your secondary gun with space";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "You can fire the gun with the left mouse button";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "You can use this to mark up to 3 atoms";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "You can confirm your selection by pressing the right mouse button";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(7f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "The marked atoms will merge if their charges add up to 0";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(7f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "Making atoms merge this way will\n get you extra points";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(7f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "Let's try it";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 30);
        FadeIn();
        yield return new WaitForSeconds(3f);
        FadeOut();

        //trial
        Stats.extraPower = 150;
        // Three atoms spawned with PlaceAtom, PlaceAtom2 and PlaceAtom3, so each has its own
        // handle for the charge overrides below.
        PlaceAtom(atom3, position4);
        PlaceAtom2(atom4, position6);
        PlaceAtom3(atom5, position2);
        yield return new WaitForEndOfFrame();
        // The charges are set directly to -8, 3 and 5, which sum to 0 (-8 + 3 + 5 = 0), matching
        // the trial's caption; each display is refreshed with its own atom's minimum.
        exampleAtom1.GetComponent<Atom>().charge = -8;
        exampleAtom1.transform.Find("particles").GetComponent<Particles>().ParticleRenderRefresh(exampleAtom1.GetComponent<Atom>().chargeMinimum, exampleAtom1.GetComponent<Atom>().charge);
        exampleAtom2.GetComponent<Atom>().charge = 3;
        exampleAtom2.transform.Find("particles").GetComponent<Particles>().ParticleRenderRefresh(exampleAtom2.GetComponent<Atom>().chargeMinimum, exampleAtom2.GetComponent<Atom>().charge);
        exampleAtom3.GetComponent<Atom>().charge = 5;
        exampleAtom3.transform.Find("particles").GetComponent<Particles>().ParticleRenderRefresh(exampleAtom3.GetComponent<Atom>().chargeMinimum, exampleAtom3.GetComponent<Atom>().charge);

        // There is no wait on the trial's outcome: the captions from here on run on timers whether
        // or not the player merges the atoms.
        yield return new WaitForSeconds(3f);
        textString = "You can see that the secodary gun is ready";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(3f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "Switch guns with space";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 30);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "The charges of the atoms add up to 0";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "Hit each atom with a single shot";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(5f);
        textString = "Confirm with the right mouse button";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "The distance does not reduce the amount of points you get";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "You can switch back to your primary guns with space";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "We only have the left panel of the HUD left to look at";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        // Gives the left panel real values to show: a 180 second limit with 180 seconds left,
        // level 3, and the countdown enabled so the clock visibly runs.
        Countdown.timeLimit = 180;
        Countdown.secondsLeft = 180;
        Stats.level = 3;
        Countdown.canCount = true;
        yield return new WaitForSeconds(3f);
        textString = "The first number on the top shows you the current level";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "The clock shows you the time left on the current level";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "There are 7 levels and atoms appear faster on each";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "The bar under the numbers shows the number of atoms left";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "It will fill up as more atoms appear";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 30);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "If it fills up completely you reach critical mass and the game ends";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 40);
        FadeIn();
        yield return new WaitForSeconds(5f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "However if you clear all atoms before a level ends, you will get bonus points";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 50);
        FadeIn();
        yield return new WaitForSeconds(7f);
        FadeOut();
        yield return new WaitForSeconds(3f);
        textString = "Now you should be ready to go";
        textPos = new Rect((Screen.width / 2) - 200, (Screen.height / 2) - 50, 400, 30);
        FadeIn();
        yield return new WaitForSeconds(3f);
        FadeOut();

        yield return new WaitForSeconds(3f);
        textString = "Good luck";
        textPos = new Rect((Screen.width / 2) - 150, (Screen.height / 2) - 50, 300, 30);
        FadeIn();
        yield return new WaitForSeconds(3f);
        FadeOut();

        // Fades out the HUD and then the whole screen, and waits 5 seconds before loading the main
        // menu.
        startUp.GUIFadeOut();
        startUp.EndFadeOut();
        yield return new WaitForSeconds(5f);
        BackToMenu();
    }
}
