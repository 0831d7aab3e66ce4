/*
 * Shows one level tile: greyed out while locked, or with a mode badge in its left or right corner
 * when unlocked. Init decides the lock state from debug flags or the player's level. SetQuest then
 * picks the corner and mode, either from a quest or at random. Touch calls shrink and restore the
 * tile, and OnClick passes it to the controller's locked or unlocked handler.
 */
using UnityEngine;

public class LevelSprite : MonoBehaviour {
    const int LEFT = 1;
    const int RIGHT = 2;

    public int levelNo;
    public int side;
    public int mode; 

    public GameObject cornerLeft;
    public GameObject cornerRight;
    public tk2dSprite modeLeftSprite;
    public tk2dSprite modeRightSprite;

    public tk2dSprite background;
    public tk2dTiledSprite levelIconSprite;
    public tk2dTextMesh levelNameTextSprite;
    public GameObject arrow;

    Rect rect;
    /// <summary>
    /// Holds the scale saved on touch down so touch up can restore it; OnTouchUp assumes
    /// OnTouchDown ran first.
    /// </summary>
    Scaler scaler = new Scaler();
    
    bool unlocked;
    Color colorDisabled = new Color(0.5f, 0.5f, 0.5f, 1);

    GameController controller;
    public Quest quest = null;  

    public void Init (int no, GameController controller) {
        this.controller = controller;
        this.levelNo = no;
        unlocked = (Constants.DEBUG_SELECT || QA.UNLOCK_ALL || Game.current.player_level >= levelNo);
        
        // A 143 by 94 box centred on the tile's local position, used by Contains.
        this.rect = new Rect(transform.localPosition.x - 71, transform.localPosition.y - 47, 143, 94);

        // Must come after unlocked is set, because SetQuest reads it.
        SetQuest(null);

        this.levelNameTextSprite.text = Texts.Get(Texts.LevelName[levelNo]);
        this.levelNameTextSprite.Commit();

        this.levelIconSprite.SetSprite("" + levelNo);
    }

    public void OnTouchDown () {
        scaler.Set(transform.localScale);
        transform.localScale = new Vector3(scaler.x - 0.05f, scaler.y - 0.05f, 1);
    }

    public bool Contains(Vector2 position) {
        return this.rect.Contains(position);
    }

    public void OnTouchUp () {
        transform.localScale = new Vector3(scaler.x, scaler.y, 1);
    }

    private void RNDSide () {
        // Random.Range(0, 1000) gives 0 to 999, so values above 500 pick LEFT in 499 of 1000
        // cases, close to even.
        side = (UnityEngine.Random.Range(0, 1000) > 500 ? LEFT : RIGHT);
        mode = Game.current.GetMode(levelNo);
    }

    public void SetQuest(Quest quest) {
        this.quest = quest;

        if (quest != null) {
            side = quest.side;
            mode = quest.mode;
        } else {
            RNDSide();
        }

        if (unlocked) {
            if (side == LEFT) {
                // Mode 5 uses a different sprite when Constants.GL_VERSION is above 1.
                if (mode == 5 && Constants.GL_VERSION > 1) {
                    modeLeftSprite.SetSprite("mode5_2");
                } else {
                    modeLeftSprite.SetSprite("mode" + mode);
                }

                modeLeftSprite.scale = new Vector3(1, 1, 1);
                cornerLeft.SetActive(true);
                cornerRight.SetActive(false);
            } else 
            if (side == RIGHT) {
                if (mode == 5 && Constants.GL_VERSION > 1) {
                    modeRightSprite.SetSprite("mode5_2");
                } else {
                    modeRightSprite.SetSprite("mode" + mode);
                }
                // In the right corner the sprites for modes 1, 2 and 5 are mirrored; other modes
                // keep their orientation.
                if (mode == 1 || mode == 2 || mode == 5) {
                    modeRightSprite.scale = new Vector3(-1, 1, 1);
                } else {
                    modeRightSprite.scale = new Vector3(1, 1, 1);
                }
                cornerRight.SetActive(true);
                cornerLeft.SetActive(false);
            }
            background.color = Color.white;
            levelIconSprite.color = Color.white;
            if (levelNameTextSprite != null) {
                levelNameTextSprite.gameObject.SetActive(true);
            }
        } else {
            cornerLeft.SetActive(false);
            cornerRight.SetActive(false);
            background.color = colorDisabled;
            levelIconSprite.color = colorDisabled;
            if (levelNameTextSprite != null) {
                levelNameTextSprite.gameObject.SetActive(false);
            }
        }
    }

    public void Activate(){
        this.arrow.SetActive(true);
    }
    public void DeActivate(){
        if (this.arrow != null) {
            this.arrow.SetActive(false);
        }
    }

    public void OnClick() {
        if (controller == null) {
            return;
        }

        if (unlocked) {
            controller.OnLevelClick(this);
        } else {
            controller.OnLockedLevelClick(this);
        }
    }

    /// <summary>
    /// Re-runs Init so unlocked is recomputed from the player's level, then draws a fresh random
    /// corner and mode.
    /// </summary>
    public void Unlock() {
        Init(levelNo, controller);
        SetQuest(null);
    }
}
