// Stands in for the SecondOpinion host's browser script common.js (the real one cannot be had):
// the time helpers that the plug-in's registered scripts call.
var Format = { TimeAll: 'MM/dd/yyyy HH:mm:ss' };

function pad2(n) { return (n < 10 ? '0' : '') + n; }

// The date, a UTC wall-clock time read by the browser as local time (new Date('<server UTC text>')),
// as local time text in the format (yyyy MM dd HH mm ss).
function UtcToLocalTime(date, format) {
    var u = new Date(date);
    if (isNaN(u.getTime())) return '';
    var d = new Date(Date.UTC(u.getFullYear(), u.getMonth(), u.getDate(), u.getHours(), u.getMinutes(), u.getSeconds()));
    var parts = { yyyy: d.getFullYear(), MM: pad2(d.getMonth() + 1), dd: pad2(d.getDate()),
                  HH: pad2(d.getHours()), mm: pad2(d.getMinutes()), ss: pad2(d.getSeconds()) };
    return (format || Format.TimeAll).replace(/yyyy|MM|dd|HH|mm|ss/g, function (t) { return parts[t]; });
}

// The time from fromDate to toDate as h:mm:ss ('' when a date is missing).
function getTimeDifference(fromDate, toDate) {
    var s = Math.floor((new Date(toDate) - new Date(fromDate)) / 1000);
    if (isNaN(s)) return '';
    var sign = s < 0 ? '-' : '';
    s = Math.abs(s);
    return sign + Math.floor(s / 3600) + ':' + pad2(Math.floor(s / 60) % 60) + ':' + pad2(s % 60);
}
