// Replacement on this machine for the two web services that WWWFormScore calls, reached through the
// HTTP proxy setting (HTTP_PROXY=http://127.0.0.1:PORT): the subscription service (the game's own
// server; a plain stand-in that records the subscriber) and the geocoding API (a small working
// replacement: the country of latlng=lat,lng, found offline with country-coder, in the API's XML).
import http from 'node:http';
import { feature } from '@rapideditor/country-coder';

const port = Number(process.env.PORT || 8770);

http.createServer((req, res) => {
  const url = new URL(req.url, 'http://' + req.headers.host);
  const query = url.searchParams;
  let status = 200, body;
  if (url.host + url.pathname === 'www.subscribe.example/xee/subscribe.php') {
    if (query.get('email')) {
      console.log('subscribed: name=%s email=%s city=%s', query.get('name'), query.get('email'), query.get('city'));
      body = 'subscribed';
    } else {
      status = 400;
      body = 'an email is needed';
    }
  } else if (url.host + url.pathname === 'maps.googleapis.com/maps/api/geocode/xml') {
    const [lat, lng] = (query.get('latlng') || '').split(',').map(Number);
    const country = feature([lng, lat])?.properties;
    body = '<?xml version="1.0" encoding="UTF-8"?>\n<GeocodeResponse>' + (country?.iso1A2
      ? '<status>OK</status><result><address_component><long_name>' + country.nameEn + '</long_name><short_name>' +
        country.iso1A2 + '</short_name><type>country</type></address_component></result>'
      : '<status>ZERO_RESULTS</status>') + '</GeocodeResponse>';
  } else {
    status = 404;
    body = 'no such service here';
  }
  res.writeHead(status).end(body);
}).listen(port, '127.0.0.1', () => console.log('web services on http://127.0.0.1:' + port));
