// Job 1: the sample page in headless Chromium, served by the README's start command.
import { test, before, after } from 'node:test';
import assert from 'node:assert/strict';
import { spawn } from 'node:child_process';
import { fileURLToPath } from 'node:url';
import { chromium } from 'playwright-core';

const start = fileURLToPath(new URL('../../start', import.meta.url));
let server, browser, address;

before(async () => {
	server = spawn(start, [], { env: { ...process.env, SAMPLE_PORT: process.env.SAMPLE_PORT || '18080' }, stdio: ['ignore', 'pipe', 'inherit'], detached: true });
	address = await new Promise((resolve, reject) => {
		server.stdout.on('data', (data) => { const found = /http:\S+/.exec(data.toString()); if (found) resolve(found[0]); });
		server.on('exit', (code) => reject(new Error('the start command ended: ' + code)));
	});
	browser = await chromium.launch({ executablePath: '/usr/bin/chromium', args: ['--headless', '--no-sandbox', '--disable-gpu', '--no-first-run', '--disable-background-networking', '--disable-component-update', '--disable-sync'] });
});

after(async () => {
	await browser?.close();
	if (server) process.kill(-server.pid, 'SIGTERM');
});

test('the popup menu opens at its label, shows a sub-menu on pointing and posts back a click', async () => {
	const page = await browser.newPage();
	// the first request compiles the page
	for (let tries = 0; !(await page.goto(address, { timeout: 60000 }).catch(() => null))?.ok(); tries++)
		assert.ok(tries < 30, 'the sample did not answer');

	await page.getByText('No menu item has been clicked yet.').waitFor();
	const popup = page.locator('#PopupMenu_PopupMenuTable');
	const services = page.locator('#PopupMenu_Services');
	assert.equal(await popup.isVisible(), false);

	await page.click('#PopupMenuOwner');
	await popup.waitFor();
	const label = await page.locator('#PopupMenuOwner').boundingBox();
	const menu = await popup.boundingBox();
	assert.ok(Math.abs(menu.x - label.x) < 1 && Math.abs(menu.y - (label.y + label.height)) < 1);

	await page.hover('#PopupMenu_cellServices');
	await services.waitFor();
	const cell = await page.locator('#PopupMenu_cellServices').boundingBox();
	assert.ok((await services.boundingBox()).x >= cell.x + cell.width - 1);

	await page.click('text=.NET Presenter');
	await page.getByText("The menu item '.NET Presenter' has been selected by the user.").waitFor();
	await page.close();
});
