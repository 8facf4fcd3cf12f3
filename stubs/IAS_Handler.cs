// Stand-in for the in-house advert plug-in's IAS_Handler: changing the advert reports back at once.
using UnityEngine;

public class IAS_Handler : MonoBehaviour
{
    public void FncChangeIasAdvert() { UiManager.Instance.FncIasAdvertChanged(true); }
}
