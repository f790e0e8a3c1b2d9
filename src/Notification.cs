using UnityEngine;

/*! \brief Personalized Behaviour class for Notification use.
 */
public class Notification : MonoBehaviour {

}
