/*
 * Drives a circular health gauge: each frame it maps the black hole's currentHP to maxhealth ratio
 * onto the material's _Angle and _Color.
 */
using UnityEngine;

public class Circle : MonoBehaviour {
    public GameObject goBlackhole;
    [SerializeField]
    Color start;
    [SerializeField]
    Color end;
    [SerializeField]
    Material CircleMaterial;

    Blackhole bh
    {
        get
        {
            // Fetches the component on every access, three times per frame in Update.
            return goBlackhole.GetComponent<Blackhole>();
        }
    }

    void Update()
    {
        // Empty health gives -3.14, full gives 3.14, and half health gives 0.
        CircleMaterial.SetFloat("_Angle", Mathf.Lerp(-3.14f, 3.14f, (bh.currentHP / bh.maxhealth)));
        CircleMaterial.SetColor("_Color", Color.Lerp(start, end, (bh.currentHP / bh.maxhealth)));
    }

}
