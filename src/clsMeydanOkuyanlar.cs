/*
 * MonoBehaviour that declares one private Facebook ID field and no other members.
 */
using UnityEngine;

public class clsMeydanOkuyanlar : MonoBehaviour
{
    private string _facebookID;
}
