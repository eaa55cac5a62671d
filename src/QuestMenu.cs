/*
 * Drives one entry of the quest list. The object's name is its quest number, which indexes
 * QuestMenuBase.go at number minus one.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestMenu : MonoBehaviour {
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        // Polls every frame so that the label switches as soon as QuestMenuBase marks the quest as
        // 2.
        int id = int.Parse(this.gameObject.transform.name);
        if (QuestMenuBase.go[id - 1] == 2) {
            this.gameObject.transform.FindChild("QuestAction").GetComponent<Text>().text = "Quest completion!";
        }
    }

    public void QuestMenu1() {

        ///<summary>
        ///委託先に行き説明をするポップアップクリック時の処理
        ///クエストが進行中か完了しているかをチェックし
        ///完了しているなら報告する
        ///</summary>
        string id = this.gameObject.transform.name;
        // Quest is read later by QuestGetItemContoller to choose its rank table. Completed quests
        // load the report scene. Other quests load party selection unless the label still reads
        // the in-progress text that QuestScrollController sets.
        QuestMenuBase.Quest = int.Parse(id);
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
        if (QuestMenuBase.go[QuestMenuBase.Quest - 1] == 2) {
            SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("QuestComplite", 0.1f);
        } else {
            General.QuestToParty = true;
            if (this.gameObject.transform.FindChild("QuestAction").GetComponent<Text>().text != "During Quest execution") {
                SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("party", 0.1f);
            }
        }
    }
}
