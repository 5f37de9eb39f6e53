// Host page script: what FileShowCtl calls through InvokeScript, and what the viewer's generated
// script uses.
var ctlList = {};

String.prototype.startWith = function (str) {
    return this.indexOf(str) == 0;
};

function AddDivCtl(html) {
    var div = document.createElement('div');
    div.innerHTML = html;
    document.body.appendChild(div);
}

function AddJsCtl(script) {
    var js = document.createElement('script');
    js.text = script;
    document.body.appendChild(js);
}

function InitObjCtrl() {
    for (var name in ctlList) {
        ctlList[name].InitObj();
        ctlList[name].StartFun();
    }
}

function OpenFile(path) {
    DocShowCtl1.OpenFile(path);
}

function CloseFile() {
    DocShowCtl1.CloseFile();
}

function GetSignCount() {
    return DocShowCtl1.GetSignCount();
}

function GoToBookMark(name) {
    DocShowCtl1.GoToBookMark(name);
}

function GoToPagePos(index) {
    DocShowCtl1.GoToPagePos(index);
}

function GetVScrollLocation() {
    return DocShowCtl1.GetVScrollLocation();
}
