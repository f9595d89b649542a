// Stands in for the label rendering service: renders the posted ZPL to a PNG offline with
// zpl-renderer-js. POST /v1/printers/<d>dpmm/labels/<w>x<h>/<index>/ answers with label <index>
// rendered at d dots per mm on a w by h inch label, or 400 and the error when it can't be rendered.
// Usage: node server.js [port]   (127.0.0.1, port 8081 unless one is given)
const http = require("http");
const { ready } = require("zpl-renderer-js");

const port = Number(process.argv[2] || 8081);
const route = /\/v1\/printers\/(\d+)dpmm\/labels\/([\d.]+)x([\d.]+)\/(\d+)\/?$/;

http.createServer((req, res) => {
  const chunks = [];
  req.on("data", (chunk) => chunks.push(chunk));
  req.on("end", async () => {
    // Through a proxy the request line carries the whole URL, so only its path is matched.
    const match = req.method === "POST" && route.exec(new URL(req.url, "http://localhost").pathname);
    if (!match) {
      res.writeHead(404, { "Content-Type": "text/plain" }).end("Not found");
      return;
    }
    const [, dpmm, width, height, index] = match.map(Number);
    try {
      const { api } = await ready;
      const labels = await api.zplToBase64MultipleAsync(Buffer.concat(chunks).toString("utf8"), width * 25.4, height * 25.4, dpmm);
      if (!labels || index >= labels.length) throw new Error("ERROR: no label at index " + index);
      res.writeHead(200, { "Content-Type": "image/png" }).end(Buffer.from(labels[index], "base64"));
    } catch (error) {
      res.writeHead(400, { "Content-Type": "text/plain" }).end(String(error && error.message || error));
    }
  });
}).listen(port, "127.0.0.1", () => console.log(`label rendering stand-in on http://127.0.0.1:${port}`));
