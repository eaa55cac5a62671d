/*
 * Plays a special-attack cut-in. Start caches the child objects, sets the attack name from
 * General.SPAchar and slides the hero in with iTween. When that slide completes,
 * OnCompleteHandlerHero switches the hero to its attack pose. Update scrolls two background strips
 * in a loop and starts the name fade 0.1 s in. Once the fade component reports it has finished,
 * Update fades the whole cut-in out; that tween's completion destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutIn : MonoBehaviour
{
	private GameObject g;
	private GameObject _cutin;
	private RectTransform _bg1;
	private RectTransform _bg2;
	private RectTransform cutinHero;
	private Text nameText;
	private fade nameFade;
	private float bgWidth;
	private int nameFadeStarted;
	private float timer;
	/// <summary>
	/// The index is General.SPAchar, and entry 0 is an empty name. A value outside 0 to 63 throws
	/// at the text assignment below.
	/// </summary>
	private string[] SPName = new string[64];

	void Start ()
	{
		// The name starts fading in 0.1 s after Start, and nameFadeStarted keeps that to once.
		timer = 0.1f;
		_cutin = GameObject.Find ("CutIn");

		_bg1 = (RectTransform)_cutin.transform.FindChild ("bg1");
		_bg2 = (RectTransform)_cutin.transform.FindChild ("bg2");

		cutinHero = (RectTransform)_cutin.transform.FindChild ("CutInHero");
		nameText = _cutin.transform.FindChild ("TCanvas/Text").GetComponent<Text> ();

		SpriteRenderer bgSprite = _bg1.GetComponent<SpriteRenderer> ();
		nameFade = nameText.GetComponent<fade> ();
		nameFade.fadeState = fade.FADE_STATE.WAIT;
		// The strip width is used to put a wrapped strip directly behind the other one, so the two
		// tile without a gap.
		bgWidth = bgSprite.bounds.size.x;

		// The hero moves to x 0 over 0.8 s after a 0.2 s delay. iTween then calls
		// OnCompleteHandlerHero on this object.
		iTween.MoveTo (cutinHero.gameObject,
			iTween.Hash ("x", 0f,
				"time", 0.8f, "delay", 0.2f,
				"oncomplete", "OnCompleteHandlerHero",
				"oncompletetarget", this.gameObject));

		Heros heroCI = cutinHero.GetComponent<Heros> ();
		// The hero stays in its wait state while it slides, and switches to its attack only when
		// the slide completes.
		heroCI.herostate = Heros.Hero_State.Wait;
		heroCI.State_Wait (2);

		//スペシャルアタックの名前を表示する
		int sAt = General.SPAchar;
		Debug.Log ("SPAttack:" + sAt);

		SPName [0] = "";
		SPName [1] = "Pride of the guard";
		SPName [2] = "Backstab";
		SPName [3] = "Moonlight Butterfly turbulent";
		SPName [4] = "Explode Star";
		SPName [5] = "Edge cyclone";
		SPName [6] = "Black slashing";
		SPName [7] = "Typhoon Gottes";
		SPName [8] = "God of the wind of dance";
		SPName [9] = "Dance of Sakura";
		SPName [10] = "Grand Buster";
		SPName [11] = "Anger of the earth";
		SPName [12] = "Attack of poison";
		SPName [13] = "Dragon roar";
		SPName [14] = "Anger of the water dragon";
		SPName [15] = "Gleam of the holy sword";
		SPName [16] = "Hydra";
		SPName [17] = "Nine horses dragon";
		SPName [18] = "Roar of the burning Shi Phoenix";
		SPName [19] = "Crimson pupil";
		SPName [20] = "Gran Saw";
		SPName [21] = "Meran - Dah";
		SPName [22] = "Sword of blue";
		SPName [23] = "Sword of thunder of God";
		SPName [24] = "soul Eater";
		SPName [25] = "Flame dragon summoning";
		SPName [26] = "Permanent purgatory";
		SPName [27] = "キュリオネス";
		SPName [28] = "Specter Summon";
		SPName [29] = "Ryin Dragon";
		SPName [30] = "Burn Dragon";
		SPName [31] = "Dust of dance";
		SPName [32] = "Ghost ask";
		SPName [33] = "Heat haze";
		SPName [34] = "Eternal Pompom";
		SPName [35] = "Fist of the king of beasts";
		SPName [36] = "Moon of God";
		SPName [37] = "War of dictionary";
		SPName [38] = "Red demonstration";
		SPName [39] = "Vacuum Swallow Flight Reversal";
		SPName [40] = "Lyonnet Climb";
		SPName [41] = "Five-Step Killing";
		SPName [42] = "Black Fragments";
		SPName [43] = "Jaw of flame";
		SPName [44] = "Magical booster";
		SPName [45] = "Throw transcendence herb";
		SPName [46] = "Cutting swallow";
		SPName [47] = "Anger of purgatory King";
		SPName [48] = "Ultimate Magic Meteor";
		SPName [49] = "The Freeshooter";
		SPName [50] = "Numerology - Calamity Wind";
		SPName [51] = "Sexy attack";
		SPName [52] = "Moon of white hill";
		SPName [53] = "Grief of Valkyrie";
		SPName [54] = "Gigant Fang";
		SPName [55] = "Tempest Rise";
		SPName [56] = " divides the earth";
		SPName [57] = "Last Magic Words Square";
		SPName [58] = "Sword of Valkyrie";
		SPName [59] = "Gods of anger";
		SPName [60] = "Cherry blossom of seriously-fantasy world";
		SPName [61] = "Moon of Fang take the heavens";
		SPName [62] = "Tenth songs, Phantom as of";
		SPName [63] = "Exodus Force Eclipse";

		// The lookup runs after the whole table is filled, so any index from 0 to 63 finds its
		// name.
		nameText.text = SPName [sAt];
	}
	
	// Update is called once per frame
	void Update ()
	{
		//背景スクロール
		// The strips move 20 units per frame, so the scroll speed follows the frame rate.
		_bg1.transform.Translate (Vector3.right * 20);
		_bg2.transform.Translate (Vector3.right * 20);

		// When a strip reaches x 830, it jumps one width to the left of the other strip. Example:
		// with bgWidth 850 and bg2 at 10, bg1 moves to -840.
		if (_bg1.transform.localPosition.x >= 830) {
			_bg1.transform.localPosition = new Vector3 (_bg2.transform.localPosition.x - bgWidth, 0);
		}
		if (_bg2.transform.localPosition.x >= 830) {
			_bg2.transform.localPosition = new Vector3 (_bg1.transform.localPosition.x - bgWidth, 0);
		}

		// This is checked every frame. Once the name fade is done, the object fades to alpha 0
		// over 0.5 s, and OnCompleteHandler2 removes it.
		if (nameFade.finish) {
			iTween.FadeTo (this.gameObject,
				iTween.Hash ("alpha", 0,
					"time", 0.5f,
					"oncomplete", "OnCompleteHandler2",
					"oncompletetarget", this.gameObject));
		}

		// nameFadeStarted stops the countdown after the first call, so the fade-in starts only
		// once.
		if (nameFadeStarted == 0) {
			timer -= Time.deltaTime;
			if (timer <= 0f) {
				OnCompleteHandler1 ();
			}
		}
	}

	void OnCompleteHandlerHero ()
	{
		Heros heroCI = cutinHero.GetComponent<Heros> ();
		heroCI.herostate = Heros.Hero_State.Attack1;
		heroCI.State_Attack1 (2);
	}

	void OnCompleteHandler1 ()
	{
		// The name is moved into place before its fade-in starts.
		nameText.transform.localPosition = new Vector2 (340, 145);

		nameFade.fadeState = fade.FADE_STATE.FADE_IN;
		nameFadeStarted = 1;
	}

	void OnCompleteHandler2 ()
	{
		// Destroying the object ends its Update loop as well, so the scrolling stops with it.
		Destroy (this.gameObject);
	}
}
