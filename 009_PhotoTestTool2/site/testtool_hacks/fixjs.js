// Run by the program after each load of a help page: the page is ready for showInfo(name, noDocumentation).
window.chrome.webview.postMessage("ready");
