/*
 * Empty concrete subclass that adds nothing to CloudRecoAbstractBehaviour.
 */
using UnityEngine;

namespace Vuforia {

public class CloudRecoBehaviour : CloudRecoAbstractBehaviour {
}
}
