// Stand-in for CameraFilterPack_Blur_Bloom (Camera Filter Pack bloom image effect): only `enabled` is touched.
using UnityEngine;

public class CameraFilterPack_Blur_Bloom : MonoBehaviour
{
}
