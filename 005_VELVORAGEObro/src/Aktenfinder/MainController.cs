/*
 * Connects to AkteController.Loading so that unsaved changes are handled before a reload. When
 * changes exist, they are saved if SaveCommand allows it. Otherwise the user is told that saving
 * is not possible and the changes will be discarded.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Aktenfinder
{
  public class MainController
  {
    public MainController(IUserCommunicator userCommunicator, AkteController akteController)
    {
      akteController.Loading += (a, __) =>
      {
        if (akteController.HasChanges())
        {
          if (akteController.SaveCommand.CanExecute(null))
          {
            akteController.SaveCommand.Execute(null);
          }
          else
          {
            // After this message, loading continues and the reload replaces the unsaved changes.
            userCommunicator.Info(
                ML.ml.ml_string(12447, "Akten laden"),
                ML.ml.ml_string(5042, "Speichern ist nicht möglich. Änderungen werden verworfen."));
          }
        }
      };
    }
  }
}
