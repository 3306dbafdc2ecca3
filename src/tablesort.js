// ST('表のid', 列番号(0から), 's'=文字列 / 'n'=数値, 1=大きい順 / 3=小さい順)
// 表の tbody の行をその列で並べ替える
function ST(id, col, type, order) {
	var body = document.getElementById(id).tBodies[0];
	var rows = [];
	for (var i = 0; i < body.rows.length; i++) { rows.push(body.rows[i]); }
	function key(row) {
		var c = row.cells[col];
		var t = c ? (c.textContent || c.innerText || "") : "";
		if (type != 'n') { return t; }
		var v = parseFloat(t.replace(/[^0-9.\-]/g, ""));
		return isNaN(v) ? -1e12 : v;
	}
	rows.sort(function (a, b) {
		var x = key(a), y = key(b);
		var r = (x < y) ? -1 : ((x > y) ? 1 : 0);
		return (order == 1) ? -r : r;
	});
	for (var i = 0; i < rows.length; i++) {
		rows[i].className = (i % 2 == 0) ? "odd" : "eve";
		body.appendChild(rows[i]);
	}
}
