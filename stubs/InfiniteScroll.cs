// Stand-in for the uGUI infinite list asset the game used (InfiniteScroll, IInfiniteScrollSetup).
// In Start it makes its rows from its row prefab under itself, named "0", "1", ...; after every
// Start of the scene has run, it calls OnPostSetupItems on its setup components, then
// onUpdateItem(index, row) for each row.
using UnityEngine;
using UnityEngine.Events;

public interface IInfiniteScrollSetup {
	void OnPostSetupItems ();
}

public class InfiniteScroll : MonoBehaviour {
	public RectTransform itemPrototype;
	public int instantiateItemCount = 9;
	public float ItemScale = 100;
	public UnityEvent<int, GameObject> onUpdateItem = new UnityEvent<int, GameObject>();
	private bool setup;

	void Start () {
		for (int i = 0; i < instantiateItemCount; i++) {
			RectTransform row = Instantiate(itemPrototype);
			row.SetParent(transform, false);
			row.name = string.Empty + i;
		}
	}

	void Update () {
		if (setup) return;
		setup = true;
		foreach (IInfiniteScrollSetup s in GetComponents<IInfiniteScrollSetup>()) {
			s.OnPostSetupItems();
		}
		for (int i = 0; i < transform.childCount; i++) {
			onUpdateItem.Invoke(i, transform.children[i].gameObject);
		}
	}
}
