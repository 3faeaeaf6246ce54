// DevExpress namespaces that the counter's files import without using any of their members. The DevExpress
// stand-in (stubs/DevExpress) has no types in them, and a namespace without types does not cross assemblies,
// so they are declared empty here for the imports to resolve.
namespace DevExpress.XtraBars { }
namespace DevExpress.XtraPrinting { }
namespace DevExpress.XtraTab { }
namespace DevExpress.Utils.Drawing { }
namespace DevExpress.Utils.Extensions { }
namespace DevExpress.XtraEditors.ToolTipControl { }
namespace DevExpress.XtraGrid.Views.BandedGrid { }
namespace DevExpress.Data.NetCompatibility.Extensions { }
