using UnityEngine;

/*! \brief Personalized Behaviour class for Visualizer proyect use.
 */
public class Visualizer : MonoBehaviour {

}
