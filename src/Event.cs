/*
 * Runs a click-through dialogue for the event scene held in General._EventScene, which is 1-based
 * and picks row _EventScene - 1 of the msg table. Start fills the table, shows the first line,
 * sets the portrait for scenes 2 to 4, parks the walking hero group and raises General.Event_Run.
 * Each click on the message window advances ct, and when the next entry is "end", DestroyMessage
 * removes the event objects and restores movement. It then loads the main level after scene 1,
 * saves progress and loads Loading after scene 4, or chains scene 3 straight into scene 4.
 */
using UnityEngine;
using UnityEngine.UI;
public class Event : MonoBehaviour
{
    //メッセージ番号
    int ct;

    //文章格納用
	string[,] msg=new string[4,10];	

    void Start()
    {
		//メニューアイコンを隠す
		GameObject.Find("MenuIcons").GetComponent<Canvas>().enabled=false;		

      //シーン別のテキスト
      msg[0, 0] = "I hero, came each well!";
      msg[0, 1] = "It is none other than was asked to come to you.";
      msg[0, 2] = "That is in the end of the world, I want you to have to get a '■■■■■■■■' of legend!";
      msg[0, 3] = "'■■■■■■■■' is what it is, it is not known what kind of things that the!";
      msg[0, 4] = "However, we are sure to if you believe me find the '■■■■■■■■'!";
      msg[0, 5] = "Well, hero, go!";
      msg[0, 6] = "■■■■■■■■ was put in hand, please come back safely!";
      // Every scene row closes with an "end" entry that Update checks for and never displays.
      // Scene 4 uses all ten columns, with "end" at index 9.
      msg[0, 7] = "end";

      //シーン2
      msg[1, 0] = "What is it? It is unusual for people to come to a place like this?";
      msg[1, 1] = "Huh ? ■■■■■■■■? Well certainly, but I have ...";
      msg[1, 2] = "It is difficult to have to make, you will not be able to give it to you.";
      msg[1, 3] = "...";
      msg[1, 4] = "Let's do this!";
      msg[1, 5] = "I am boring, if you win in fight with me, we will give it.";
      msg[1, 6] = "Well, it is fight!";
      msg[1, 7] = "end";

      //シーン3
      msg[2, 0] = "You're strong. I is a long time to lose!";
      msg[2, 1] = "So, as promised we'll give it to you ...";
      msg[2, 2] = "...";
      msg[2, 3] = "I'm sorry. The last one and I have exchanged with egg.";
      msg[2, 4] = "I'm really sorry. Please do not get angry.";
      msg[2, 5] = "■■■■■■■■ Instead of, we'll give you a ▲▲▲▲▲▲▲▲▲.";
      msg[2, 6] = "This also is a rare thing.So... So goodbye!";
      msg[2, 7] = "end";

      //シーン4
      msg[3, 0] = System.String.Empty;
      msg[3, 1] = "Thanks for coming back! So, please show me the ■■■■■■■■!";
      msg[3, 2] = "...　What What is! ■■■■■■■■ do you say that was replaced with egg!";
      msg[3, 3] = "Its instead, does it that have got the ▲▲▲▲▲▲▲▲▲?";
      msg[3, 4] = "Huh ...";
      msg[3, 5] = "This is got.Let's give praise.";
      msg[3, 6] = "But, you do not have finished the job of finding a ■■■■■■■■.";
      msg[3, 7] = "Heroes, and you guys further journey, please bring certainly ■■■■■■■■!";
      msg[3, 8] = "Please do not come back and until you find!";
      msg[3, 9] = "end";
      //メッセージ番号
      ct = 0;

      // ct is 0 here, so for scene 2 this shows msg[1, 0].
      ShowMessage ();

		Debug.Log("scene"+General._EventScene);
		// Scenes 2 and 3 load the same enemy sprite. SetNativeSize then resizes the Image to that
		// sprite's own pixel size. Scene 1 keeps whatever sprite the Enemy image already has.
		if(General._EventScene==2){
			this.gameObject.transform.FindChild("Enemy").GetComponent<Image>().sprite=Resources.Load<Sprite>("sprite/enemy/mon_290r");
			gameObject.transform.FindChild("Enemy").GetComponent<Image>().SetNativeSize();
		}
		if(General._EventScene==3){
			gameObject.transform.FindChild("Enemy").GetComponent<Image>().sprite=Resources.Load<Sprite>("sprite/enemy/mon_290r");
			gameObject.transform.FindChild("Enemy").GetComponent<Image>().SetNativeSize();
		}
		//王様の絵
		if(General._EventScene==4){
			gameObject.transform.FindChild("Enemy").GetComponent<Image>().sprite=Resources.Load<Sprite>("sprite/char/king");
			gameObject.transform.FindChild("Enemy").GetComponent<Image>().SetNativeSize();
		}

		//あるくを止める
		RectTransform move = GameObject.Find ("BattleCanvas/MoveHero").GetComponent<RectTransform> ();
		float y = move.transform.localPosition.y;
		// Only x is reset, to -300, and the current y is kept.
		move.transform.localPosition = new Vector3 (-300, y);

		HeroMoving HM = move.GetComponent<HeroMoving> ();
		HM.state = HeroMoving.Hero_State.MoveFromout;

		// Every direct child of MoveHero must carry a Heros component, because a child without one
		// gives null here and the next line throws.
		foreach (Transform child in move) {
			Heros h = child.GetComponent<Heros> ();
			h.herostate = Heros.Hero_State.Wait;
			h.State_Wait (0);
		}
		//イベント開始中で表示sれない
		General.Event_Run=true;

    }

    // Update is called once per frame
    void Update()
    {
		//---------------------クリック操作
		//マウスボタンを押したときに以下の動作
		if (Input.GetMouseButtonDown (0)) {
			//マウスのある座標を格納
			Vector3 tapPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			//マウスの座標をもとにスクリーン上にあるオブジェクトを格納
			//当たったすべてを配列で取る
			Collider2D[] overColider2Ds = Physics2D.OverlapPointAll(tapPoint);

			//背景に当たった場合はフラグを立てる
			int bgTapped=0;	

			//もし　当たった配列の数が１以上ならば
			if (overColider2Ds.Length > 0) 
			{
					foreach ( Collider2D over in overColider2Ds)
					{	
						if(over.name.ToString ()=="bg"||over.name.ToString ()=="bg3"){					
							bgTapped=1;	
						}

					}
			}
			//-----------------------

			Collider2D Col = Physics2D.OverlapPoint (tapPoint);
			// A null result means the tap hit no collider, and the click is ignored.
			if (Col != null) {
				//どのオブジェクトを触ったかを返して
				GameObject touched = Col.transform.gameObject;

				//メッセージウインドウを触ったら
				if (touched.name == "MsgWindow") {
					// ct is raised before the lookup, so the entry after the one on screen decides
					// the action. In scene 2, the click after msg[1, 6] makes ct 7, finds "end"
					// and ends the event.
					ct++;
						if (msg[General._EventScene - 1, ct] == "end") {
							DestroyMessage ();
						} else {
							ShowMessage ();
					}
				}
			}
		}
    }


    /// <summary>
    /// Writes the entry at [scene - 1, ct] into Canvas/MsgWindow/Text, so that object must exist
    /// when this runs.
    /// </summary>
    void ShowMessage()
    {
      Debug.Log(string.Empty + msg[General._EventScene - 1, ct]);
      GameObject.Find("Canvas/MsgWindow/Text").GetComponent<Text>().text = msg[General._EventScene - 1, ct];
    }


    void DestroyMessage()
    {
		//移動ガ始まったら、あるきアイコンを表示
		GameObject.Find("MenuIcons").GetComponent<Canvas>().enabled=true;



		//表示物を消す
		          Destroy(GameObject.Find("BattleCanvas/BattleScroll/content/Event").gameObject);
		
		//メッセージを消す
		Destroy(GameObject.Find("Canvas/MsgWindow").gameObject);

		//移動を解除
		RectTransform move = GameObject.Find ("BattleCanvas/MoveHero").GetComponent<RectTransform> ();   
		float y = move.transform.localPosition.y;
		HeroMoving HM = GameObject.Find ("BattleCanvas/MoveHero").GetComponent<HeroMoving> ();
		HM.state = HeroMoving.Hero_State.Move;
		move.transform.localPosition = new Vector3 (-300, y);
		//表示可能に
		General.Event_Run=false;

		if(General._EventScene==1){
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("main",0.1f);
		}
		// Scene 4 sets dimengeonMove to 1, increments General.Dimengeion and stores it. Both are
		// saved before the Loading level is requested.
		if(General._EventScene==4){
			PlayerPrefs.SetInt("dimengeonMove",1);

			General.Dimengeion++;
			Debug.Log("dimengeon->"+General.Dimengeion);

			PlayerPrefs.SetInt("Dimengeion",General.Dimengeion);
			PlayerPrefs.Save();

			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Loading",0.5f);

		}

		//六角形の広げ戻す
		GameObject.Find("BattleCanvas/MoveHero").GetComponent<HeroMoving>().state=HeroMoving.Hero_State.MoveFromout;
		//六角形を元の位置に戻す
		GameObject.Find("BattleCanvas/DungeonChangeUP").gameObject.transform.localPosition= new Vector3(152, 172.6f, 0);
		// The two hexagon pieces go back to mirrored x positions, 152 and -152, at the same
		// height.
		GameObject.Find("BattleCanvas/DungeonChangeDOWN").gameObject.transform.localPosition= new Vector3(-152, 172.6f, 0);



		//シーン3の後は続けてシーン4を始める
		if(General._EventScene==3){
			//放り出したものを戻す。

				GameObject.Find("BattleCanvas/MoveHero").GetComponent<HeroMoving>().state=HeroMoving.Hero_State.Wait;
		

			//六角形は消す。画面外に
			GameObject.Find("BattleCanvas/DungeonChangeUP").gameObject.transform.position= new Vector3(300, 0);
			// For scene 3 the MoveFromout state set above is replaced with Wait. Both hexagon
			// pieces are moved through their world position to x = 300, overriding the
			// localPosition values just set.
			GameObject.Find("BattleCanvas/DungeonChangeDOWN").gameObject.transform.position= new Vector3(300, 0);

			//イベント画像表示
			Object prefab = Resources.Load("Prefab/Event");
			GameObject eventImage = Instantiate(prefab)as GameObject;
			// The clones are renamed so that the paths BattleCanvas/BattleScroll/content/Event and
			// Canvas/MsgWindow, and the name check in Update, find them as they found the
			// originals.
			eventImage.name="Event";
			eventImage.transform.SetParent(GameObject.Find("BattleCanvas/BattleScroll/content").gameObject.transform, false);
			
			//メッセージ出す
			prefab = Resources.Load ("Prefab/MsgWindow");
			GameObject msgWindow = Instantiate (prefab)as GameObject;
			//生成した物に名前をつける
			msgWindow.name = "MsgWindow";
			// Passing false to SetParent keeps the prefab's local layout under Canvas instead of
			// preserving its world position.
			msgWindow.transform.SetParent (GameObject.Find ("Canvas").gameObject.transform, false);

			// The scene becomes 4 only after the scene 4 check above has run, so this call neither
			// saves Dimengeion nor loads Loading. The new scene number is stored under Event in
			// PlayerPrefs.
			General._EventScene=4;
			PlayerPrefs.SetInt("Event",General._EventScene);
			PlayerPrefs.Save();
		}
    }
}
