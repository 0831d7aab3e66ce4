/*
 * Level tile for a horizontal scroll box. It shows the level icon; when the level is open it adds
 * the name and a star bar sized by the level's progress, and when locked it greys the border. The
 * component's own enabled flag serves as the lock state.
 */
using UnityEngine;

public class LevelSpriteBox : MonoBehaviour {
    public const int MODE_NONE = 6; 

    public int levelNo;
    public GameObject starPanel;

    public tk2dSprite border;
    public tk2dTextMesh levelName;
    public tk2dTiledSprite stars;
    public tk2dTiledSprite icon;
    
    private Rect rect;
    private WidgetHorizontalScrollViewBox controller;
    private Scaler scaler = new Scaler();
    private Color colorDisabled = new Color(0.5f, 0.5f, 0.5f, 1);

    public void Init (WidgetHorizontalScrollViewBox controller, int no){
        this.controller = controller;
        
        levelNo = no;
        // Setting enabled also turns this component's Unity callbacks on or off; level 1 is always
        // open.
        enabled = Game.current.player_level >= levelNo;
        
        this.rect = new Rect(transform.localPosition.x - 71, transform.localPosition.y - 47, 143, 94);
        
        if (levelNo == 1) {
            enabled = true;
        }

        icon.SetSprite("" + levelNo);

        if (enabled) {
            starPanel.SetActive(true);
                
            levelName.text = Texts.Get(Texts.LevelName[levelNo]);
            levelName.Commit();

            Vector2 v = stars.dimensions;
            // The star bar is 111 units wide per unit of Game.current.Progress, so a Progress of 1
            // gives 111.
            v.x = 111 * Game.current.Progress(levelNo);
            stars.dimensions = v;
        } else {
            border.color = colorDisabled;
            starPanel.SetActive(false);
            
            levelName.text = string.Empty;
            levelName.Commit();
        } 
    }

    public void OnTouchDown () {
        scaler.Set(transform.localScale);
        transform.localScale = new Vector3(scaler.x - 0.05f, scaler.y - 0.05f, 1);
    }

    public bool Contains (Vector2 position) {
        return this.rect.Contains(position);
    }

    public void OnTouchUp () {
        transform.localScale = new Vector3(scaler.x, scaler.y, 1);
    }

    /// <summary>
    /// Forwards levelNo whenever a controller is set, whether or not the level is open.
    /// </summary>
    public void OnClick() {
        if (controller != null) {
            controller.OnLevelClick(levelNo);
        }
    }
}
