// 카운터 파일들은 BRALADOR.Popup 의 팝업(FrmMessageBox, FrmCardApproval, ...)을 전체 이름으로도, NPL.Popup 옆에서
// 짧은 이름으로도 부른다: 프로젝트 전체 using 하나로 짧은 이름을 받는다.
global using BRALADOR.Popup;
