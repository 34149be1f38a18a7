/*
 * Runs the flour-pouring step for a draggable bag held by its parent object. One second after
 * Start, dragging and colliders are switched on. Touching a "bowl" collider locks the bag, tips it
 * into palcement, then shakes it while a coroutine fills flourBowl. When the bowl is full,
 * isToolDone is set, the bag is tipped back and carried off, and the parent is hidden. Timed
 * Invoke calls chain these steps, so each one runs only after the one before it.
 */
using UnityEngine;
using System.Collections;

public class BakingPowder : MonoBehaviour {

    private bool isToolDone;
	void Start () {
        isToolDone = false;

        Invoke("ActiveToolController", 1f);
	}     
    public GameObject flourParticle;

    /// <summary>
    /// The hint hides while the parent is held. OnParentRelease shows it again only until
    /// isToolDone is set, so after pouring it stays hidden.
    /// </summary>
    public void OnParentPress(GameObject gesture)
    {
        gesture.gameObject.SetActive(false);
    }
    public void OnParentRelease(GameObject gesture)
    {
        if (!isToolDone)
        {
            Singleton<SoundManager>.Instance.StopInGameLoop();
            gesture.gameObject.SetActive(true);
        }
    }
   
    public GameObject palcement;

    private void ActiveToolController()
    {
        transform.parent.gameObject.GetComponent<ToolController>().enabled = true;
        transform.parent.gameObject.GetComponent<BoxCollider>().enabled = true;
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }
   
	void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "bowl")
        {
            // Dragging and the parent collider are switched off first, so the bag stays put for
            // the 0.7 s tween before ShakeFlourBag runs.
            transform.parent.gameObject.GetComponent<ToolController>().enabled = false;
            transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
            transform.parent.gameObject.GetComponent<UIDragObject>().enabled = false;
            transform.parent.gameObject.GetComponent<TweenRotation>().PlayForward();
            TweenPosition.Begin(transform.parent.gameObject,.7f,palcement.transform.position,true);
            Invoke("ShakeFlourBag", 0.7f);
        }
    }

    private void ShakeFlourBag()
    {
        flourParticle.gameObject.SetActive(true);
       
        // The parent needs at least two TweenRotation components: [0] tips the bag on arrival and
        // is reversed when full, and [1] is the shake.
        transform.parent.gameObject.GetComponents<TweenRotation>()[1].PlayForward();
        flourBowl.gameObject.SetActive(true);
        Singleton<SoundManager>.Instance.PlayflourSound();
        StartCoroutine(flourFilling());
    }
    public UITexture flourBowl;
    /// <summary>
    /// Adds 0.01 per step with a 0.01 s wait, so from empty it takes about 100 steps. The 0.999
    /// threshold still catches a float sum that lands just under 1. Setting isToolDone ends the
    /// loop after that step.
    /// </summary>
    IEnumerator flourFilling()
    {
        while (!isToolDone)
        {
            flourBowl.fillAmount += .01f;
            
            if (flourBowl.fillAmount > .999f)
            {
                flourBowl.gameObject.SetActive(true);
                transform.parent.gameObject.GetComponents<TweenRotation>()[1].enabled = false;
                transform.parent.gameObject.GetComponents<TweenRotation>()[0].PlayReverse();
                transform.parent.gameObject.GetComponent<ToolController>().enabled = true;
                Invoke("SendFlourBack", 0.7f);
                flourParticle.gameObject.SetActive(false);
                isToolDone = true;
            }
            yield return new WaitForSeconds(0.01f);
        }
    }

    private void SendFlourBack()
    {
        Singleton<SoundManager>.Instance.StopInGameLoop();
        transform.parent.gameObject.GetComponent<ToolController>().enabled = false;
        // The parent needs a third TweenPosition (index 2), which moves the bag away.
        transform.parent.gameObject.GetComponents<TweenPosition>()[2].PlayForward();
        EmitShineParticles.Instance.EmitTheParticles();
        Invoke("DeactiveItem", .7f);        
    }

    private void DeactiveItem()
    {
        transform.parent.gameObject.SetActive(false);
        SendMessageUpwards("ActiveNextITem");        
    }  
	// Update is called once per frame
	void Update () {
	    
	}
}
