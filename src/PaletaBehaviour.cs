/*
 * Pulses a crate's "_TintColor" between two saved colors and tracks whether a lifter holds it and
 * whether it sits in a collector zone. Update eases renderColor toward endColor or startColor and
 * reverses direction after each second of accumulated time. A collision with a "Lifter" collider
 * on layer 24 sets imPicked and hides the pointer particle, and trigger exits show it again when
 * the crate is neither held nor collected. Entering and leaving a "CrateCollector" trigger reports
 * to ParkingArea.instance, and the added flag pairs each entry with one exit. Reset returns the
 * crate to the pose captured in Awake.
 */
using UnityEngine;

/*! \brief Personalized Behaviour class for Paleta(Crate) use.
 */
public class PaletaBehaviour : MonoBehaviour 
{
	public enum AnimationStates
	{		
		ascending = 0,
		descending
	}

    public AnimationStates animState = AnimationStates.descending;
    public float animationSpeed = 1;
    public Transform centerOfMass;

    Vector3 startPosition;
    Quaternion startRotation;

    [HideInInspector]
    public bool imPicked = false;
    public GameObject pointerParticle;
    public MeshRenderer crateRenderer;
    public Color startColor;
    public Color endColor;
    public Color renderColor;
    float animTime = 0;

    [HideInInspector]
    public bool added = false;
    #region UnityAPI   

    /// <summary>
    /// Context-menu action that copies the material's current tint into startColor; SaveEndColor
    /// does the same for endColor.
    /// </summary>
    [ContextMenu("SaveStartColor")]
    void SaveStartColor()
    {
        startColor = crateRenderer.material.GetColor("_TintColor");
    }

    [ContextMenu("SaveEndColor")]
    void SaveEndColor()
    {
        endColor = crateRenderer.material.GetColor("_TintColor");
    }

    void Awake()
    {
        rigidbody.centerOfMass = centerOfMass.localPosition;
        // The pose recorded here is what Reset restores, and renderColor starts at the current
        // tint so the pulse begins without a jump.
        startRotation = transform.rotation;
        startPosition = transform.position;
        renderColor = crateRenderer.material.GetColor("_TintColor");
        
    }

    public void Reset()
    {
        imPicked = false;
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;

        transform.position = startPosition;
        transform.rotation = startRotation;
    }

    #region Update Methods
    void Update()
    {
        
        switch(animState)
        {
            case AnimationStates.descending:
                // Lerp with t = deltaTime * animationSpeed closes a fraction of the remaining gap
                // each frame, for example about 1/60 at 60 fps and speed 1, so the color eases
                // toward the target rather than reaching it at a fixed time.
                renderColor = Color.Lerp(renderColor, endColor, Time.deltaTime * animationSpeed);
                break;
            case AnimationStates.ascending:
                renderColor = Color.Lerp(renderColor, startColor, Time.deltaTime * animationSpeed);
                break;
        }

        animTime += Time.deltaTime;
        // animTime counts real seconds regardless of animationSpeed, so direction reverses once
        // per second whether or not the target color was reached.
        if(animTime >= 1)
        {
            animTime = 0;
            if(animState == AnimationStates.descending)
            {
                animState = AnimationStates.ascending;
            }
            else
            {
                animState = AnimationStates.descending;
            }
        }

        crateRenderer.material.SetColor("_TintColor", renderColor);
    }
    #endregion
    #region Collision
    void OnCollisionEnter(Collision other)
    {       
        if(other.gameObject.layer == 24)
        {                    
            foreach(ContactPoint cp in other.contacts)
            {
                if(cp.otherCollider.tag == "Lifter")
                {                    
                    imPicked = true;
                    pointerParticle.SetActive(false);                    
                    break;
                }
            }      
        }
    }
    void OnTriggerEnter(Collider other)
    {        
        // The added check stops a crate that is already collected from being counted again if it
        // re-enters a collector trigger.
        if(other.tag == "CrateCollector" && !added)
        {
            added = true;           
            ParkingArea.instance.AddCollectedCrate();            
        }
    }
    void OnTriggerExit(Collider other)
    {      
        if(other.tag == "Lifter")
        {            
            imPicked = false;
            if(!added)
            {
                pointerParticle.SetActive(true);
            }
        }
        if(other.tag == "CrateCollector" && added)
        {        
            added = false;
            ParkingArea.instance.RemoveCollectedCrate();
            if(!imPicked)
            {
                pointerParticle.SetActive(true);
            }
        }
    }
    void OnCollisionExit(Collision other)
    {
    }
    #endregion
    #endregion


}
