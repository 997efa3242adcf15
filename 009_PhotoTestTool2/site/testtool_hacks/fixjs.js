// Run by the program after each load of a help page. showInfo(name, noDocumentation) shows the section of one
// filter (its id is the filter's name), or the given text when the page has none; then the page is ready.
window.showInfo = function (name, noDocumentation) {
  var found = false;
  var sections = document.getElementsByClassName("filter");
  for (var i = 0; i < sections.length; i++) {
    var match = sections[i].id === name;
    sections[i].style.display = match ? "" : "none";
    found = found || match;
  }
  document.getElementById("no-documentation").textContent = found ? "" : noDocumentation;
  return found;
};
window.chrome.webview.postMessage("ready");
