/*
 * Button handlers for a miscellaneous menu. Most handlers play the "se_yes" sound and fade to
 * their scene. ETC_ItemList first sets the item list view type to 3. btnReset asks for
 * confirmation in a dialog and calls resetdata only when the answer is true. resetdata rewrites
 * the database tables to a starting state, zeroes money and experience, and resets PlayerPrefs
 * values and General settings.
 */
using UnityEngine;

public class ETCMenu : MonoBehaviour
{

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	public void ETC_ItemList ()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_yes");
		// The view type is set before the load, so it is already in place when the ItemList scene
		// starts.
		General.ItemListViewType = 3;
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("ItemList", 0.2f);
	}

	public void Achievement ()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_yes");
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("achievement", 0.2f);
	}

	public void Help ()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_yes");
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("help", 0.2f);
	}

	public void Library ()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_yes");
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("library", 0.2f);
	}

	public void OPTION ()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_yes");
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("option", 0.2f);
	}

	public void btnReset ()
	{
		DialogManager.Instance.SetLabel ("Yes", "No", "Close");
		// The lambda runs when the dialog closes. The progress is wiped only if it receives true.
		DialogManager.Instance.ShowSelectDialog ("All the progress of the game it will reset .\nThis operation can not be returned . is it OK?",
			(bool result) => {
				if (result) {
					resetdata ();
				}
			});
	}

	public void status ()
	{

	}

	private void resetdata ()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_yes");
		SqliteDatabase sqlDB = new SqliteDatabase ("GameMaster.db");

		// The order matters: every enemy is closed first and then only id 1 is opened again.
		// Swapping these two updates would leave every enemy closed.
		string sqlQuery = "update enemyMasterN set DOWN=0,OPEN=0";
		sqlDB.ExecuteQuery (sqlQuery);
		sqlQuery = "update enemyMasterN set OPEN=1 where id=1";
		sqlDB.ExecuteQuery (sqlQuery);

		sqlQuery = "update accesory set Get=0";
		sqlDB.ExecuteQuery (sqlQuery);
		sqlQuery = "update armor set Get=0";
		sqlDB.ExecuteQuery (sqlQuery);
		sqlQuery = "update globe set Get=0";
		sqlDB.ExecuteQuery (sqlQuery);
		sqlQuery = "update helm set Get=0";
		sqlDB.ExecuteQuery (sqlQuery);
		sqlQuery = "update shield set Get=0";
		sqlDB.ExecuteQuery (sqlQuery);
		sqlQuery = "update shoes set Get=0";
		sqlDB.ExecuteQuery (sqlQuery);
		sqlQuery = "update weapon set Get=0";
		sqlDB.ExecuteQuery (sqlQuery);

		sqlQuery = "update accesory set Get=0";
		sqlDB.ExecuteQuery (sqlQuery);
		// The Hero table is dropped and rebuilt from Hero_master, so every hero row goes back to
		// its master values.
		sqlQuery = "drop table Hero";
		sqlDB.ExecuteQuery (sqlQuery);
		sqlQuery = "create table Hero as select * from Hero_master";
		sqlDB.ExecuteQuery (sqlQuery);

		sqlQuery = "update hero_skill set lv=0";
		sqlDB.ExecuteQuery (sqlQuery);

		sqlQuery = "delete from item";
		sqlDB.ExecuteQuery (sqlQuery);

		// The parties are emptied and every quest is marked as not sent, so no return stays
		// pending.
		sqlQuery = "update Party set name='',p1=0,p2=0,p3=0,p4=0,p5=0";
		sqlDB.ExecuteQuery (sqlQuery);

		sqlQuery = "update Quest set Go=0,GoParty=0,Return=''";
		sqlDB.ExecuteQuery (sqlQuery);

		//自分のお金
		System.Numerics.BigInteger m = new System.Numerics.BigInteger ("0");
		System.Numerics.BigInteger e = new System.Numerics.BigInteger ("0");
		General.Money = m;
		General.Exp = e;
		PlayerPrefs.SetString ("Money", "" + m);
		PlayerPrefs.SetString ("Exp", "" + e);
		//自分のお金,exp
		General.NowDungeon = 1;
		TrainChange.TrainHero = 1;
		PlayerPrefs.SetInt ("NowDungeon", 1);
		PlayerPrefs.SetInt ("TrainHero", 1);
		PlayerPrefs.SetInt ("Event", 0);
		PlayerPrefs.SetInt ("PartyDescription", 1);

		// These sound, push and skip settings are changed in memory only. They are not written to
		// PlayerPrefs here.
		General.BGM = 1;
		General.SE = 1;
		General.Push = 1;
		General.Spattack_Skip = 0;

		// Save writes the PlayerPrefs changes to disk, so the reset survives a restart.
		PlayerPrefs.Save ();

		General.Money = 0;
		General.Exp = 0;
	}
}
