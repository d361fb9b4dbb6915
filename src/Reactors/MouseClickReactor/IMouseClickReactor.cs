/*
 * Callback contract that receives a CAD environment for each mouse click.
 */
#region Usings

using JetBrains.Annotations;


#endregion

namespace Galmeria.CadInterop.Reactors.MouseClickReactor;

[PublicAPI]
public interface IMouseClickReactor
{
    void OnMouseClicked(CadEnvironment cadEnvironment);
}
