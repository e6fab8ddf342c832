// Stands in for the VR kit's VRInputModule, which can't be had here.
using UnityEngine.EventSystems;

public class VRInputModule : BaseInputModule {
}
