// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.ButtonStyle): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraBars.Docking2010;

public enum ButtonStyle { PushButton, CheckButton }
