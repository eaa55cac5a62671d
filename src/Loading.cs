/*
 * Runs startup once: zeroes money and exp, loads prefs and heroes, initialises each entry of
 * General.Table, optionally resets game progress, reads the enemy master data into General's
 * lists, and then loads the title scene. The reset runs only when the "dimengeonMove" pref is 1,
 * and it happens before EnemyLoad so that enemies are read with their reset open flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Data;
using System.Collections.Generic;
using System.Numerics;
using System;
public class Loading : MonoBehaviour
{
    /// <summary>
    /// Label updated by the LoadScene coroutine with the loading percentage.
    /// </summary>
    private Text progressText;
    // Use this for initialization
    void Start()
    {
        General.Money = new BigInteger("0");
        General.Exp = new BigInteger("0");
        General.LoadPrefs();
        General.Message("HeroDataLoading");
        General.HeroLoad();
        for (var i = 0; i < General.Table.Length; i++)
        {
            General.InitialTable(General.Table[i]);
        }

        // The flag is one-shot: it is cleared and saved before the reset, so the next start does
        // not reset again.
        if (PlayerPrefs.GetInt("dimengeonMove", 0) == 1)
        {
            PlayerPrefs.SetInt("dimengeonMove", 0);
            PlayerPrefs.Save();
            DimengeonLoad();
        }
        // Enemies are read after the reset, so that their open flags are the reset ones.
        EnemyLoad();
        Application.LoadLevel("title");

    }
    private System.Collections.IEnumerator LoadScene()
    {
        // With allowSceneActivation false, progress stops at 0.9, so the loop shows 0–90% and
        // activation waits until after "100%" and a one-second pause.
        AsyncOperation async = Application.LoadLevelAsync("Load");
        async.allowSceneActivation = false;
        while (async.progress < 0.9f)
        {
            Debug.Log(async.progress);
            progressText.text = (async.progress * 100f).ToString("F0") + "%";
            yield return new WaitForEndOfFrame();
        }
        Debug.Log("Scene Loaded");
        progressText.text = "100%";
        yield return new WaitForSeconds(1.0f);
        async.allowSceneActivation = true;
    }    
    // Update is called once per frame
    void Update()
    {
    }
    private void DimengeonLoad()
    {        
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        // Closes every enemy except id 1.
        string sqlQuery = "update enemyMasterN set OPEN=0 where id>1";
        sqlDB.ExecuteQuery(sqlQuery);

        // Hero is rebuilt as a full copy of Hero_master.
        sqlQuery = "drop table Hero";
        sqlDB.ExecuteQuery(sqlQuery);

        sqlQuery = "create table Hero as select * from Hero_master";
        sqlDB.ExecuteQuery(sqlQuery);

        sqlQuery = "update hero_skill set lv=0";
        sqlDB.ExecuteQuery(sqlQuery);

        sqlQuery = "update Party set name='',p1=0,p2=0,p3=0,p4=0,p5=0";
        sqlDB.ExecuteQuery(sqlQuery);


        sqlQuery = "update Quest set Go=0,GoParty=0,Return=''";
        sqlDB.ExecuteQuery(sqlQuery);


        BigInteger money = new BigInteger("0");
        BigInteger exp = new BigInteger("0");


        // Money and exp are stored in prefs as decimal strings.
        PlayerPrefs.SetString("Money", "" + money);

        
        PlayerPrefs.SetString("Exp", "" + exp);
        General.NowDungeon = 1;
        TrainChange.TrainHero = 1;
        PlayerPrefs.SetInt("NowDungeon", General.NowDungeon);
        PlayerPrefs.SetInt("TrainHero", TrainChange.TrainHero);

        PlayerPrefs.Save();
        // The in-memory totals are zeroed too, through int-to-BigInteger conversion.
        General.Money = 0;
        General.Exp = 0;
    }
    /// <summary>
    /// Clears and refills General's parallel enemy lists, one entry per enemyMasterN row in query
    /// order; HP, PRISE, PAY and ATTACK are text columns parsed as BigInteger.
    /// </summary>
    public static void EnemyLoad()
    {

        General.EnemySprite.Clear();
        General.EnemyHP.Clear();
        General.EnemyPrise.Clear();
        General.EnemyPay.Clear();
        General.EnemyAttack.Clear();
        General.EnemyDown.Clear();
        General.EnemyOpen.Clear();
        General.EnemyRank.Clear();

        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        string sqlQuery = "select * from enemyMasterN";
        DataTable dt = sqlDB.ExecuteQuery(sqlQuery);
        foreach (DataRow row in dt.Rows)
        {
            
            string image = (string)row["SRC"];
            // The ".png" is stripped so the file can be loaded from Resources under sprite/enemy.
            image = image.Replace(".png","");
            Sprite sprite = Resources.Load<Sprite>("sprite/enemy/" + image);
            General.EnemySprite.Add(sprite);
            BigInteger value = new BigInteger((string)row["HP"]);
            General.EnemyHP.Add(value);
            value = new BigInteger((string)row["PRISE"]);
            General.EnemyPrise.Add(value);
            value = new BigInteger((string)row["PAY"]);
            General.EnemyPay.Add(value);
            value = new BigInteger((string)row["ATTACK"]);
            General.EnemyAttack.Add(value);
            General.EnemyDown.Add((int)row["DOWN"]);
            General.EnemyOpen.Add((int)row["OPEN"]);
            General.EnemyRank.Add((int)row["RANK"]);
        }
    }



}
