// Stand-in for the namespace of DPModule, a device module of the original counter that is not part of this code.
// Main/FrmMain.cs imports the namespace and uses none of its members, so it stays empty.
namespace DPModule
{
}
