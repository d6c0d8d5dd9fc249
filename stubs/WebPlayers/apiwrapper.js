// Stand-in for the SCORM wrapper a web player's page includes (a host's file), small and working:
// The SCORM 1.2 calls the journey page and its player make (doLMS...), passed to the LMS's API object,
// found in a parent frame or the window that opened the page.
var lmsAPI = null;

function findAPI(win)
{
	while (win.API == null && win.parent != null && win.parent != win)
		win = win.parent;
	return win.API;
}

function getAPI()
{
	if (lmsAPI == null)
		lmsAPI = findAPI(window) || (window.opener != null ? findAPI(window.opener) : null);
	return lmsAPI;
}

function doLMSInitialize() { var api = getAPI(); return api == null ? "false" : api.LMSInitialize(""); }
function doLMSFinish() { var api = getAPI(); return api == null ? "false" : api.LMSFinish(""); }
function doLMSGetValue(name) { var api = getAPI(); return api == null ? "" : api.LMSGetValue(name); }
function doLMSSetValue(name, value) { var api = getAPI(); return api == null ? "false" : api.LMSSetValue(name, value); }
function doLMSCommit() { var api = getAPI(); return api == null ? "false" : api.LMSCommit(""); }
function doLMSGetLastError() { var api = getAPI(); return api == null ? "0" : api.LMSGetLastError().toString(); }
function doLMSGetErrorString(errorCode) { var api = getAPI(); return api == null ? "" : api.LMSGetErrorString(errorCode); }
