// The counter's files call the popups of BRALADOR.Popup (FrmMessageBox, FrmCardApproval, ...) both by full name and
// by short name beside NPL.Popup; one project-wide using serves the short name.
global using BRALADOR.Popup;
