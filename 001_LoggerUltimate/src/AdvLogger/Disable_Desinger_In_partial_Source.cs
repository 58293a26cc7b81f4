using System.ComponentModel;
using System.Drawing.Design;

/// <summary>
/// In a partial class definition, this specifies the entire class as designer invisible.
/// </summary>
/// <seealso cref="https://stackoverflow.com/a/14232570">This technique from StackOverflow</seealso>
namespace AdvLogger
{
    /// <summary>
    /// An empty category string keeps the Visual Studio designer from opening the file as a
    /// component.
    /// </summary>
    [DesignerCategory("")]
    public class Disable_Desinger_In_partial_Source
    { }
}
