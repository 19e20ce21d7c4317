/*
 * Takes the Vor-Ort behaviors and the grid column initializer as constructor arguments and keeps
 * neither.
 */
using VELVORA.GEObüro.VorOrtTermin.Init;

namespace VELVORA.GEObüro.VorOrtTermin
{
  public class VorOrtConfiguration
  {
    public VorOrtConfiguration(
      VorOrtTermineBehaviors vorOrtTermineBehaviors,
      VorOrtTermineAutoGridColumnManagerInitializer vorOrtTermineAutoGridColumnManager)
    { }
  }
}
