/*
 * Empty marker attribute, used on GramarTestManager's debug serialized fields.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute
{
}
