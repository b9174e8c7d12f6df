/*
 * Spawns NumberOfNPC text objects at the world origin when the scene starts, each showing a yellow
 * @ at font size 96. SpawnType 0 builds them with TextMeshPro. Any other value uses the legacy
 * TextMesh with TheFont, which must then be assigned. The created objects are not kept in any
 * field, so they remain only as scene objects.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        public int SpawnType = 0;
        public int NumberOfNPC = 12;
        
        public Font TheFont;


        void Awake()
        {

        }


        // Use this for initialization
        void Start()
        {
            
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    GameObject NPC = new GameObject();
                    NPC.transform.position = Vector3.zero;
                    TextMeshPro floatingText = NPC.AddComponent<TextMeshPro>();

                    floatingText.alignment = TextAlignmentOptions.Center;
                    floatingText.fontSize = 96;
                    floatingText.text = "@";

                    floatingText.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject NPC = new GameObject();
                    NPC.transform.position = Vector3.zero;
                    TextMesh floatingText = NPC.AddComponent<TextMesh>();

                    // A TextMesh draws with its renderer's material, so the font's material is set
                    // on the renderer as well as the font on the component.
                    floatingText.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    floatingText.font = TheFont;
                    floatingText.anchor = TextAnchor.MiddleCenter;
                    floatingText.fontSize = 96;

                    floatingText.color = new Color32(255, 255, 0, 255);
                    floatingText.text = "@";
                }
            }
        }
    }
}
