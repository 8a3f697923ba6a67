// Stands in for the SecondOpinion host's browser script soform.js (the real one cannot be had): the host
// window's answers to the form's calls. Without a host frame the form page is its own parent.
var soform = {
    formChanged: function (documentID) { if (window.console) console.log('soform.formChanged', documentID); },
    formClose: function (documentID) {
        var form = document.forms[0];
        form.style.display = 'none';
        form.insertAdjacentHTML('beforebegin', '<p class="formClosed">The form is closed.</p>');
    }
};

var ObjHandler = {
    navigate: function (type, id) { if (window.console) console.log('ObjHandler.navigate', type, id); }
};

function nEmail(referralID, kind, text) {
    document.body.insertAdjacentHTML('afterbegin', '<p class="notification">Notification sent for referral ' + referralID + '.</p>');
}
