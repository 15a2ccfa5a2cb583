document.write('<table><tr>');
document.write('<td><a href="http://www.apple.com/trailers/fox/harbour_lights/"><img src="http://images.apple.com/trailers/fox/images/harbour_lights_poster.png" alt="Harbour Lights" width="65" height="97"></a></td>');
document.write('<td><a href="/trailers/universal/orbit_nine/"><img src="http://images.apple.com/trailers/universal/images/orbit_nine_poster.png" alt="Orbit Nine" width="65" height="97"></a></td>');
document.write('</tr></table>');
