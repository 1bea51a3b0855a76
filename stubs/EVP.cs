// Stand-in for the EVP vehicle physics asset: an empty component; the host moves the car through its Rigidbody.
namespace EVP {
    public class VehicleController : UnityEngine.MonoBehaviour { }
}
