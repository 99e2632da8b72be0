/*
 * At start, calls the PlayerMorphUtil morph method that matches its stored playerType, so the
 * active fish object agrees with that type. The flying types and NONE are not listed, so they fall
 * to default and become the goldfish. The case order does not matter, because each case breaks.
 */
using UnityEngine;

public class SpawnPlayer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        switch (PlayerMorphUtil.Instance.playerType) {
                case PlayerType.GOLDFISH:
                    PlayerMorphUtil.Instance.ToGoldfish();
                    break;
                    case PlayerType.PIKE:
                        PlayerMorphUtil.Instance.ToPike();
                        break;
                    case PlayerType.SAILFISH:
                        PlayerMorphUtil.Instance.ToSailfish();
                        break;
                    case PlayerType.WHALE:
                        PlayerMorphUtil.Instance.ToWhale();
                        break;
                    case PlayerType.ORCA:
                        PlayerMorphUtil.Instance.ToOrca();
                        break;
                    case PlayerType.SHARK:
                        PlayerMorphUtil.Instance.ToShark();
                        break;
                    default:
                        PlayerMorphUtil.Instance.ToGoldfish();
                        break;
                }
        
    }
}
