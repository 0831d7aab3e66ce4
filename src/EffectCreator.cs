/*
 * Holds effect prefabs assigned in the inspector, each with a lowercase key constant built from
 * the same words. Each of the 50 prefab fields has such a key, and EMPTY is the only key without a
 * prefab. Awake does no setup.
 */
using UnityEngine;

public class EffectCreator : MonoBehaviour
{
    /// <summary>
    /// Fire comes as four separate prefabs: default, transparent, small and big.
    /// </summary>
    public GameObject prefabFire;
    public GameObject prefabFireTransparent;
    public GameObject prefabFireSmall;
    public GameObject prefabFireBig;

    public GameObject prefabWallCandle;
    public GameObject prefabLights;

    /// <summary>
    /// Directional effects are separate prefabs per side, as with clouds, smoke, branches, frogs,
    /// palms and trees.
    /// </summary>
    public GameObject prefabCloudsRight;
    public GameObject prefabCloudsLeft;

    /// <summary>
    /// Smoke alone has four sides: right, left, top and bottom.
    /// </summary>
    public GameObject prefabSmokeRight;
    public GameObject prefabSmokeLeft;
    public GameObject prefabSmokeTop;
    public GameObject prefabSmokeBottom;

    public GameObject prefabBranchRight;
    public GameObject prefabBranchLeft;

    public GameObject prefabFrogRight;
    public GameObject prefabFrogLeft;

    public GameObject prefabLeaf;
    public GameObject prefabWater;
    public GameObject prefabWaterSmall;

    public GameObject prefabSunShine;
    public GameObject prefabSpider;

    public GameObject prefabBat;
    public GameObject prefabLopata;

    public GameObject prefabBird1;
    public GameObject prefabBird2;

    public GameObject prefabPalmLeft;
    public GameObject prefabPalmRight;

    public GameObject prefabTreeLeft;
    public GameObject prefabTreeRight;

    public GameObject prefabSeno;

    /// <summary>
    /// These three numbered spiders are distinct from prefabSpider and have their own keys.
    /// </summary>
    public GameObject prefabSpider1;
    public GameObject prefabSpider2;
    public GameObject prefabSpider3;

    public GameObject prefabSmokeRound;

    public GameObject prefabLightsFullScreen;

    public GameObject prefabPlazma40;
    public GameObject prefabPlazma100;
    public GameObject prefabLamp;
    public GameObject prefabMeduses;
    public GameObject prefabBuzz;
    public GameObject prefabFish;
    public GameObject prefabSnow;
    public GameObject prefabRain;
    public GameObject prefabLeaves;
    public GameObject prefabBaloon;
    public GameObject prefabButterfly;
    public GameObject prefabPumpkin;

    public GameObject prefabMechanism;
    public GameObject prefabShip;
    public GameObject prefabThumbleweed;

    /// <summary>
    /// Keys are the snake_case words of the field name, e.g. prefabWaterSmall pairs with
    /// "water_small" and prefabLightsFullScreen with "lights_fullscreen".
    /// </summary>
    private const string FIRE = "fire";
    private const string FIRE_TRANSPARENT = "fire_transparent";
    private const string FIRE_SMALL = "fire_small";
    private const string FIRE_BIG = "fire_big";
    private const string LIGHTS = "lights";
    private const string WALL_CANDLE = "wall_candle";
    private const string CLOUDS_LEFT = "clouds_left";
    private const string CLOUDS_RIGHT = "clouds_right";
    private const string SMOKE_LEFT = "smoke_left";
    private const string SMOKE_RIGHT = "smoke_right";
    private const string SMOKE_TOP = "smoke_top";
    private const string SMOKE_BOTTOM = "smoke_bottom";
    private const string BRANCH_LEFT = "branch_left";
    private const string BRANCH_RIGHT = "branch_right";
    private const string FROG_LEFT = "frog_left";
    private const string FROG_RIGHT = "frog_right";
    private const string LEAF = "leaf";
    private const string WATER = "water";
    private const string WATER_SMALL = "water_small";
    private const string SUN_SHINE = "sun_shine";
    private const string SPIDER = "spider";
    private const string BAT = "bat";
    private const string LOPATA = "lopata";
    private const string BIRD1 = "bird1";
    private const string BIRD2 = "bird2";
    private const string PALM_LEFT = "palm_left";
    private const string PALM_RIGHT = "palm_right";
    private const string TREE_LEFT = "tree_left";
    private const string TREE_RIGHT = "tree_right";
    private const string SENO = "seno";
    private const string SPIDER1 = "spider1";
    private const string SPIDER2 = "spider2";
    private const string SPIDER3 = "spider3";
    private const string SMOKE_ROUND = "smoke_round";
    private const string LIGHTS_FULLSCREEN = "lights_fullscreen";
    private const string PLAZMA_40 = "plazma_40";
    private const string PLAZMA_100 = "plazma_100";
    private const string LAMP = "lamp";
    private const string MEDUSES = "meduses";
    private const string BUZZ = "buzz";
    private const string FISH = "fish";
    private const string SNOW = "snow";
    private const string RAIN = "rain";
    private const string LEAVES = "leaves";
    private const string BALOON = "baloon";    
    private const string BUTTERFLY = "butterfly";
    private const string PUMPKIN = "pumpkin";
    private const string MECHANISM = "mechanism";
    private const string SHIP = "ship";
    private const string THUMBLEWEED = "thumbleweed";

    /// <summary>
    /// The one key with no matching prefab field.
    /// </summary>
    private const string EMPTY = "empty";
	
	void Awake ()
	{
	}
}
