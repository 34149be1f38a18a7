/*
 * Drives one tool step: once the dragged parent item touches an object tagged bowl, it locks the
 * drag, tilts and moves the item over the bowl, shows the oil drop for two seconds, returns it,
 * then hides it and asks an ancestor to activate the next item. The steps are chained with Invoke,
 * about 4.1 seconds in all (0.7 + 2 + 0.7 + 0.7).
 */
using UnityEngine;

public class Milk : MonoBehaviour {
	private bool isToolDone;
	public GameObject oilDrop;
	public	GameObject palcement;
	public UITexture flourBowl;
	public	GameObject placment2;
	// Use this for initialization
	void Start () {
		isToolDone=false;
		// Colliders stay off for the first second, so the item cannot reach the bowl trigger
		// before then.
		Invoke("ActiveToolController",1);
	}
	
	public void	OnParentPress(GameObject gesture)
	{
		// The gesture object is a hint, hidden while the item is held and shown again on release
		// while isToolDone is false.
		gesture.gameObject.SetActive(false);
	}
	public void	OnParentRelease(GameObject gesture)	
	{
		if(!isToolDone)
		{
			SoundManager.Instance.StopInGameLoop();
			gesture.gameObject.SetActive(true);
		}
	}
	void ActiveToolController()
	{
		transform.parent.gameObject.GetComponent<BoxCollider>().enabled	= true;
		gameObject.GetComponent<BoxCollider>().enabled=true;
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag=="bowl")
		{
			gameObject.GetComponent<BoxCollider>().enabled= false;
			transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
			transform.parent.gameObject.GetComponent<UIDragObject>().enabled=false;
			transform.parent.gameObject.GetComponent<TweenRotation>().PlayForward();
			TweenPosition.Begin (transform.parent.gameObject,0.7f,palcement.transform.position,true);
			Invoke("ShakeFlourBag",0.7f);

			
		}
	}
	void ShakeFlourBag()
	{
		SoundManager.Instance.PlayOilDropSound();
		oilDrop.gameObject.SetActive(true);
		Invoke("Dropped",2);
	}
	void Dropped()
	{
		oilDrop.gameObject.SetActive(false);
		SoundManager.Instance.StopInGameLoop();
		transform.parent.gameObject.GetComponents<TweenRotation>() [0].PlayReverse();
		TweenPosition.Begin (transform.parent.gameObject,0.7f,placment2.transform.position,true);
		Invoke("SendFlourBack",0.7f);
	}
	void SendFlourBack()
	{
		// Index 2 picks the third TweenPosition on the parent, so the order of those components on
		// that object matters.
		transform.parent.gameObject.GetComponents<TweenPosition>() [2].PlayForward();
		EmitShineParticles.Instance.EmitTheParticles();
		Invoke("DeactiveItem",0.7f);
	}
	void DeactiveItem()
	{
		SendMessageUpwards("ActiveNextITem");
		transform.parent.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
