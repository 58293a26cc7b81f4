/*
 * Empty class whose only content is an empty DesignerCategory attribute.
 */
using System.ComponentModel;

namespace Platform_Remover
{
    [DesignerCategory("")]
    public class Disable_Desinger_In_partial_Source
    {

    }
}
