/*
 * Plays the mixing step: when the tool reaches the bowl it moves over it, hides the separate
 * ingredients, runs the stir animation and rotation for five seconds, then shows the next button
 * and hides itself. ActivePlacementItem starts a second path that fades the ingredients out while
 * the mixture fades in, then sends the tool back and asks an ancestor to activate the next item.
 */
using UnityEngine;
using System.Collections;

public class Mixture : MonoBehaviour {
	private bool isToolDone;
	public GameObject palcement;
	public UI2DSprite mixture;
	public UITexture flour;
	public UITexture milk;
	public	UITexture egg;
	public UITexture fruit;
	public Sprite mistureOrignalSprite;
	public GameObject mixtureinBowl;
	public GameObject allitems;
	public GameObject nextButton;


	
	// Use this for initialization
	void Start () {
		isToolDone=false;
		Invoke("ActiveToolController",1);
		// In NGUI a higher depth draws on top; the child starts at 12 and drops to 9 once the tool
		// is over the bowl.
		transform.GetChild(0).gameObject.GetComponent<UI2DSprite>().depth=12;
	    
	}
	public void	OnParentPress(GameObject gesture)
	{
		gesture.gameObject.SetActive(false);
	}
	public void	OnParentRelease(GameObject gesture)	
	{
		if(!isToolDone)
		{
			gesture.gameObject.SetActive(true);
			SoundManager.Instance.StopInGameLoop();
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
			transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
			transform.parent.gameObject.GetComponent<UIDragObject>().enabled=false;
			TweenPosition.Begin (transform.parent.gameObject,0.7f,palcement.transform.position,true);
			transform.GetChild(0).gameObject.GetComponent<UI2DSprite>().depth=9;
			Invoke("StartAnimation",0.7f);
			
		}
	}
	void StartAnimation()
	{
		SoundManager.Instance.PlayMixtureSound();
		allitems.SetActive(false);
		transform.GetChild(0).gameObject.GetComponent<UI2DSpriteAnimation>().enabled=true;

		gameObject.GetComponent<TweenRotation>().PlayForward();
		mixtureinBowl.SetActive(true);
		// StopMixture runs five seconds later and ends this path by disabling this object, without
		// sending the tool back.
		Invoke("StopMixture",5);
	}
	void StopMixture()
	{
		nextButton.SetActive(true);
		gameObject.GetComponent<TweenRotation>().enabled=false;
		EmitShineParticles.Instance.EmitTheParticles();
		SoundManager.Instance.StopInGameLoop();
		mixtureinBowl.gameObject.GetComponent<UI2DSpriteAnimation>().enabled=false;
		mixture.sprite2D=mistureOrignalSprite;
		gameObject.SetActive(false);
	}
	void ActivePlacementItem()
	{
		palcement.gameObject.SetActive(true);
		gameObject.GetComponent<UITexture>().enabled=false;
		mixture.gameObject.SetActive(true);
		egg.depth=4;
		fruit.depth=4;
		StartCoroutine(StartMixtureAnimation());
	}
	IEnumerator StartMixtureAnimation()
	{
		// Each pass waits 0.01 seconds, but such waits end on frame boundaries, so timing follows
		// the frame rate: flour alpha starting at 1 and losing 0.002 per pass falls under 0.001
		// after about 500 passes, while egg and fruit at 0.005 reach zero after about 200.
		while(!isToolDone)
		{
			mixture.alpha+=0.002f;
			flour.alpha-=0.002f;
			milk.alpha-=0.002f;
			egg.alpha-=0.005f;
			fruit.alpha-=0.005f;
			if(flour.alpha<0.001f)
			{
				mixture.gameObject.GetComponent<UI2DSpriteAnimation>().enabled=false;
				mixture.sprite2D=mistureOrignalSprite;
				mixture.MakePixelPerfect();
				// Setting isToolDone ends the loop after the current wait and stops
				// OnParentRelease from showing the gesture again.
				isToolDone=true;
				palcement.SetActive(false);
				gameObject.GetComponent<UITexture>().enabled=true;
				gameObject.GetComponent<UITexture>().depth=9;
				transform.parent.gameObject.GetComponent<ToolController>().enabled = true;

				EmitShineParticles.Instance.EmitTheParticles();
				Invoke("SendMixtureBack",0.7f);
			}
			yield return new WaitForSeconds(0.01f);
		}
	}
	void SendMixtureBack()
	{
		transform.parent.gameObject.GetComponents<TweenPosition>() [2].PlayForward();
		SendMessageUpwards("ActiveNextITem");
	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
