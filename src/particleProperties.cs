using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class particleProperties : MonoBehaviour, IPointerClickHandler
{
    public string particleName = "A";
    // 0 = neutral, 1 = attract, 2 = repel
    public int stage;
    // index 0 = A, 1 = B  etc
    public int index;
    public buttonFunctions buttonFunctions;
    public Image img;

    /// <summary>
    /// Cycles 0 → 1 → 2 → 0, and the stage sent is the new one after the click.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        // set to green whe attracted to, red when repelled from, grey when neither
        // switch sets the color to the next option when clicked
        switch (stage)
        {
            case 0:
                img.color = Color.green;
                stage = 1;
                break;
            case 1:
                img.color = Color.red;
                stage = 2;
                break;
            case 2:
                img.color = Color.gray;
                stage = 0;
                break;
        }
        // particleName must equal the target type's tag, and index must fall within the seven rule
        // slots.
        buttonFunctions.SetParticleProperties(stage, particleName, index);
    }
}
