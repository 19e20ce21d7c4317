// Stand-in for DevExpress (DevExpress.DataAccess.ConnectionParameters.DataConnectionParametersBase): plain Windows Forms, no look and feel of its own.

namespace DevExpress.DataAccess.ConnectionParameters;

public abstract class DataConnectionParametersBase {
}
