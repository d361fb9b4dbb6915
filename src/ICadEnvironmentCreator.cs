/*
 * Declares the one factory call for getting a CadEnvironment, which CadEnvironmentCreator
 * implements.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop;

public interface ICadEnvironmentCreator
{
    CadEnvironment CreateCadEnvironment();
}
